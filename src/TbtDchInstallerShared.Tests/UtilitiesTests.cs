using System.Data;
using System.IO;
using Xunit;

namespace TbtDchInstallerShared.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void GetDriverVersionFromInf_ReadsDriverVer_OrThrows()
        {
            using (new TempWorkingDirectory())
            {
                File.WriteAllText("with.inf", "[Version]\r\nClass=System\r\nDriverVer=05/12/2021,1.41.1193.0\r\n");
                File.WriteAllText("without.inf", "[Version]\r\nClass=System\r\n");

                Assert.Equal("1.41.1193.0", Utilities.GetDriverVersionFromInf("with.inf"));
                Assert.Throws<VersionNotFoundException>(() => Utilities.GetDriverVersionFromInf("without.inf"));
            }
        }

        [Fact]
        public void GetWixBinariesPath_TakesTheLastWixBinFolder_OrThrows()
        {
            using (new TempWorkingDirectory())
            {
                // "..\packages" is one folder name on Linux
                var packages = Directory.CreateDirectory("..\\packages");
                packages.CreateSubdirectory("Newtonsoft.Json.13.0.1");
                var exception = Assert.Throws<DirectoryNotFoundException>(() => Utilities.GetWixBinariesPath());
                Assert.Equal("Wix binaries aren't found in packages", exception.Message);

                packages.CreateSubdirectory("WixSharp.wix.bin.3.11.2");
                packages.CreateSubdirectory("WixSharp.wix.bin.3.11.0");

                Assert.Equal(Path.Combine(packages.FullName, "WixSharp.wix.bin.3.11.2") + "\\tools\\bin", Utilities.GetWixBinariesPath());
            }
        }
    }
}
