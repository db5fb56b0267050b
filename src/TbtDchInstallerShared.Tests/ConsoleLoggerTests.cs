/*
 * Checks that the console logger prefixes each message with its name, a millisecond timestamp and
 * the caller's method, file and line. It also checks that only the logger created with true as its
 * second argument writes its lines to a temp file when disposed.
 */
using System;
using System.IO;
using Xunit;

namespace TbtDchInstallerShared.Tests
{
    public class ConsoleLoggerTests
    {
        [Fact]
        public void Log_PrintsNameTimeAndCaller_AndDisposeStoresTheLinesOnlyWithStoreToFile()
        {
            // A fresh GUID in the name means the temp-folder search below matches only files from
            // this run.
            var name = "TEST-" + Guid.NewGuid().ToString("N");
            var output = ConsoleCapture.Of(() =>
            {
                using (var logger = new ConsoleLogger(name, true))
                {
                    logger.Log("first");
                    logger.Log("second");
                }
                using (var logger = new ConsoleLogger(name + "-NOT-STORED"))
                {
                    logger.Log("third");
                }
            });

            var lines = output.Split(Environment.NewLine);
            Assert.Matches(@"^" + name + @": \d\d:\d\d:\d\d\.\d{3} \[Log_PrintsNameTimeAndCaller_AndDisposeStoresTheLinesOnlyWithStoreToFile@\S*ConsoleLoggerTests\.cs:\d+\] first$", lines[0]);
            // The second logger's name also contains name, so Assert.Single also proves that
            // logger left no file behind.
            var files = Directory.GetFiles(Path.GetTempPath(), "*" + name + "*");
            var file = Assert.Single(files);
            try
            {
                Assert.StartsWith("\\" + name + "_log_", Path.GetFileName(file));
                // The stored text is exactly the two logged lines, each ended by a newline, so the
                // third message never reaches it.
                Assert.Equal(lines[0] + Environment.NewLine + lines[1] + Environment.NewLine, File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
