/*
 * Checks that the configured languages are joined into comma-separated culture names in a fixed
 * order.
 */
using Xunit;

namespace TbtDchInstallerShared.Tests
{
    public class TbtDchInstallerConfigTests
    {
        [Fact]
        public void LanguagesToCodesString_JoinsTheCultureNames()
        {
            Assert.Equal("en-US,de-DE,es-ES,fr-FR,it-IT,ja-JP,ko-KR,pt-BR,zh-CN,zh-TW,zh-HK,uk-UA", TbtDchInstallerConfig.LanguagesToCodesString());
        }
    }
}
