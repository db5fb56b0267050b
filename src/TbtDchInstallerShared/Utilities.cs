/*
 * Build helpers for locating the WixSharp binaries under the packages folder, signing a file
 * through a batch script run by cmd.exe, reading a driver version out of an INF file, and quoting
 * a command-line argument.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace TbtDchInstallerShared
{
    public class Utilities
    {
        public static string GetWixBinariesPath()
        {
            var wixBinDirs = Directory.GetDirectories(@"..\packages", "*WixSharp.wix.bin*");
            if (wixBinDirs.Length == 0)
            {
                throw new DirectoryNotFoundException("Wix binaries aren't found in packages");
            }

            // When several matching folders exist, the one that sorts last by name wins, for
            // example "WixSharp.wix.bin.3.11.2" over "WixSharp.wix.bin.3.11.1". The result is an
            // absolute tools\bin path.
            return Path.GetFullPath(wixBinDirs.OrderByDescending(d => d).ElementAt(0) + @"\tools\bin");
        }

        public static void SignFile(string filepath, ILogger logger)
        {
            logger.Log("Signing " + filepath);
            var base_dir = Path.Combine(Environment.CurrentDirectory, "..");
            string args = "/C " + TbtDchInstallerConfig.SignFileScriptPath + " " +
                          WrapArgWithQuotesForRunProcess(base_dir) + " " +
                          WrapArgWithQuotesForRunProcess(filepath);
            var processLogger = logger;
            if (File.Exists(TbtDchInstallerConfig.SignCredentialsFilePath))
            {
                using (var reader = new StreamReader(TbtDchInstallerConfig.SignCredentialsFilePath))
                {
                    var credentials = reader.ReadToEnd().Split(' ');
                    args += " " + credentials[0] + " " + credentials[1];
                }
                // Once credentials are appended to args, the logger is withheld so that RunProcess
                // does not write the command line that holds them.
                processLogger = null;
            }

            var result = ProcessRunner.RunProcess("cmd.exe", args, out _, processLogger);
            // A timeout also yields -1 from RunProcess, so it is reported as a signing failure
            // too.
            if (result != 0)
            {
                throw new Exception("Failed to sign " + filepath);
            }
        }

        public static string GetDriverVersionFromInf(string infPath)
        {
            using (var streamReader = File.OpenText(infPath))
            {
                var text = streamReader.ReadToEnd();
                var regex = new Regex(@"DriverVer.*,(?<driverVer>\d+\.\d+\.\d+\.\d+)");
                var match = regex.Match(text);
                if (!match.Success)
                {
                    throw new VersionNotFoundException("Driver version wasn't found in the " + infPath);
                }
                return match.Groups["driverVer"].Value;
            }
        }


        public static string WrapArgWithQuotesForRunProcess(string arg)
        {
            return "\"" + arg + "\"";
        }
    }
}
