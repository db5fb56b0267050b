/*
 * Tests ProcessRunner by running sh. The exit code comes back as the result, standard output comes
 * back through an out parameter, and both the command line and the output are logged. A process
 * outliving the timeout yields -1 and empty output. The system-tool and PowerShell helpers are
 * pointed at fake scripts in a temp working directory.
 */
using Xunit;

namespace TbtDchInstallerShared.Tests
{
    public class ProcessRunnerTests
    {
        [Fact]
        public void RunProcess_ReturnsExitCodeAndOutput_AndLogsTheRun()
        {
            var logger = new ListLogger();

            // The arguments are one string that sh splits itself; echo's trailing newline stays in
            // the output.
            var result = ProcessRunner.RunProcess("sh", "-c \"echo hello; exit 3\"", out var output, logger);

            Assert.Equal(3, result);
            Assert.Equal("hello\n", output);
            Assert.Contains("Running process - sh with args - -c \"echo hello; exit 3\"", logger.Messages);
            Assert.Contains("hello\n", logger.Messages);
        }

        [Fact]
        public void RunProcess_KillsAProgramStillRunningAfterTimeout_EvenWithItsOutputOpen()
        {
            // sleep 30 keeps its output open past the 500 ms timeout, so the runner must kill it
            // rather than wait for end of output.
            var result = ProcessRunner.RunProcess("sh", "-c \"sleep 30\"", out var output, timeoutMs: 500);

            Assert.Equal(-1, result);
            Assert.Equal(string.Empty, output);
        }

        [Fact]
        public void RunSystemToolAndPowerShell_RunFromTheSystemDirectory()
        {
            using (var dir = new TempWorkingDirectory())
            {
                // Environment.SystemDirectory is empty on Linux: "\tool" is one file name in the working directory
                dir.WriteScript("\\tool", "echo tool \"$@\"");
                // The backslashes are part of a single file name on Linux, matching the path the
                // PowerShell helper builds.
                dir.WriteScript("\\WindowsPowerShell\\v1.0\\powershell.exe", "echo powershell \"$@\"");

                // The shell splits "a b" into two arguments, which the script echoes back after
                // "tool".
                Assert.Equal(0, ProcessRunner.RunSystemToolInProcess("tool", "a b", out var toolOutput));
                Assert.Equal("tool a b\n", toolOutput);
                Assert.Equal(0, ProcessRunner.RunPowerShellInProcess("-Command Get-Date", out var powerShellOutput));
                Assert.Equal("powershell -Command Get-Date\n", powerShellOutput);
            }
        }
    }
}
