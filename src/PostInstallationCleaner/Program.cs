/*
 * Removes an empty top-level ProgramFilesFolder directory from every logical drive that has one,
 * logging each deletion through the console logger. Drives without the folder, or where it holds
 * any file or subdirectory, are left alone. A failed delete is logged and ends the run at once
 * with exit code -1; otherwise the program returns 0.
 */
using System;
using System.IO;
using System.Linq;
using TbtDchInstallerShared;


namespace PostInstallationCleaner
{
    internal class Program
    {
        private static readonly ILogger _logger = new ConsoleLogger(LogName);

        private const string LogName = "TBT-DCH-POST-INSTALLATION-CLEANER";

        private static int Main()
        {
            foreach (var driveLetter in Environment.GetLogicalDrives())
            {
                // Drive strings end in a separator, so "C:\" becomes "C:\ProgramFilesFolder".
                var dir = Path.Combine(driveLetter, "ProgramFilesFolder");

                if (!Directory.Exists(dir))
                {
                    continue;
                }

                var files = Directory.GetFiles(dir);
                var directories = Directory.GetDirectories(dir);
                if (files.Length == 0 && directories.Length == 0)
                {
                    try
                    {
                        Directory.Delete(dir);
                        _logger.Log("Deleted empty 'ProgramFilesFolder' from " + driveLetter);
                    }
                    catch (Exception exception)
                    {
                        _logger.Log(exception.ToString());
                        return -1;
                    }
                }
            }

            return 0;
        }
    }
}
