/*
 * Tests three helpers. One reads the version after the comma in an INF DriverVer line, throwing
 * VersionNotFoundException when the line is absent. One finds the WiX binaries folder among
 * packages. One signs files through a stub script placed first on PATH, failing with a plain
 * Exception and keeping credentials out of the log.
 */
using System;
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
                // DriverVer holds "date,version"; only the part after the comma, 1.41.1193.0, is
                // expected back.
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
                // With only a non-WiX package present, the lookup must throw with the exact
                // message below.
                packages.CreateSubdirectory("Newtonsoft.Json.13.0.1");
                var exception = Assert.Throws<DirectoryNotFoundException>(() => Utilities.GetWixBinariesPath());
                Assert.Equal("Wix binaries aren't found in packages", exception.Message);

                packages.CreateSubdirectory("WixSharp.wix.bin.3.11.2");
                // 3.11.2 is created first yet expected, so the pick does not follow creation
                // order; by name it sorts after 3.11.0.
                packages.CreateSubdirectory("WixSharp.wix.bin.3.11.0");

                // The result is the package folder with a literal backslash "tools\bin" appended.
                Assert.Equal(Path.Combine(packages.FullName, "WixSharp.wix.bin.3.11.2") + "\\tools\\bin", Utilities.GetWixBinariesPath());
            }
        }

        [Fact]
        public void SignFile_RunsTheScriptThroughCmd_ThrowsWhenItFails_AndHidesTheCredentials()
        {
            var stubs = AppContext.BaseDirectory;
            // Walks up from the test binaries until a folder containing "stubs" is found; with
            // none, the parent becomes null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
            {
                stubs = Path.GetDirectoryName(stubs);
            }
            stubs = Path.Combine(stubs, "stubs");
            var path = Environment.GetEnvironmentVariable("PATH");
            // The stubs go ahead of the real PATH so their programs are found first; the old PATH
            // is restored in finally.
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + path);
            try
            {
                // The working directory is Root/bin, and the copied SignFile.bat lives in the
                // Scripts folder beside it under Root.
                using (var dir = new TempWorkingDirectory("bin"))
                {
                    Directory.CreateDirectory(Path.Combine(dir.Root, "Scripts"));
                    File.Copy(Path.Combine(stubs, "Scripts", "SignFile.bat"), Path.Combine(dir.Root, "Scripts", "SignFile.bat"));
                    // The space in the file name checks that the path reaches the script as one
                    // argument.
                    var file = Path.Combine(Environment.CurrentDirectory, "file one.exe");
                    File.WriteAllText(file, "binary");
                    var logger = new ListLogger();

                    Utilities.SignFile(file, logger);
                    Assert.Contains("Signed " + file + "\n", logger.Messages);

                    // Assert.Throws requires exactly Exception, not a subclass, when signing a
                    // nonexistent file fails.
                    var exception = Assert.Throws<Exception>(() => Utilities.SignFile(file + ".missing", logger));
                    Assert.Equal("Failed to sign " + file + ".missing", exception.Message);

                    // "..\Scripts\Credentials.txt" is one file name on Linux
                    File.WriteAllText(TbtDchInstallerConfig.SignCredentialsFilePath, "user secret");
                    var credentialsLogger = new ListLogger();
                    Utilities.SignFile(file, credentialsLogger);
                    // After the credentials file exists, no logged message may contain its
                    // password word.
                    Assert.DoesNotContain(credentialsLogger.Messages, message => message.Contains("secret"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
