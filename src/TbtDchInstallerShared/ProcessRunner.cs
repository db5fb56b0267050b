/*
 * Runs an external program with no window and with standard output captured, then returns its exit
 * code and output text. The two wrappers only build a full path under the Windows system directory
 * and delegate to RunProcess. Every call waits at most timeoutMs, 60 seconds by default. If the
 * program is still running after that, it is killed and the call returns -1 with empty output.
 */
using System.Diagnostics;

namespace TbtDchInstallerShared
{
    public class ProcessRunner
    {
        public static int RunProcess(string fileName, string args, out string output, ILogger logger = null, int timeoutMs = 60000)
        {
            logger?.Log("Running process - " + fileName + " with args - " + args);

            using (var process = new Process())
            {
                process.StartInfo = new ProcessStartInfo
                {
                    Arguments = args,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    FileName = fileName,
                    RedirectStandardOutput = true,
                };

                process.Start();

                // need to be read before exit - big output will block otherwise 
                logger?.Log("Process started");
                var reading = process.StandardOutput.ReadToEndAsync();

                // The return value is ignored; the HasExited check below decides whether the run
                // finished in time.
                process.WaitForExit(timeoutMs);

                if (process.HasExited)
                {
                    // Blocks until the asynchronous read started above completes.
                    var result = reading.Result;
                    logger?.Log("Finished running process " + fileName + " with args - " + args);
                    logger?.Log("--------------------------------------------------------");
                    logger?.Log("Process output:");
                    logger?.Log(result);
                    logger?.Log("--------------------------------------------------------");

                    output = result;
                    // The exit code is returned as is, so a program that itself exits with -1
                    // looks the same as a timeout to callers.
                    return process.ExitCode;
                }
                 
                logger?.Log($"The process is still running after {timeoutMs}ms. killing it");
                process.Kill();
            }

            output = string.Empty;
            return -1;
        }

        public static int RunSystemToolInProcess(string toolName, string args, out string output, ILogger logger = null, int timeoutMs = 60000)
        {
            return RunProcess(_PrependWithSystemDirectory(toolName), args, out output, logger, timeoutMs);
        }

        public static int RunPowerShellInProcess(string args, out string output, ILogger logger = null, int timeoutMs = 60000)
        {
            return RunProcess(_PrependWithSystemDirectory("WindowsPowerShell\\v1.0\\powershell.exe"), args, out output, logger, timeoutMs);
        }

        private static string _PrependWithSystemDirectory(string toolName)
        {
            // For example, "WindowsPowerShell\v1.0\powershell.exe" is joined under
            // Environment.SystemDirectory with a backslash.
            return $"{System.Environment.SystemDirectory}\\{toolName}";
        }
    }
}
