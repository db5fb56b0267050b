/*
 * Runs the PostInstallationCleaner program's entry point and captures its console output. An empty
 * ProgramFilesFolder under /dev/shm must be deleted and reported. One holding a file at the root
 * must be kept and not reported, and the program must return 0.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace TbtDchInstallerShared.Tests
{
    public class PostInstallationCleanerTests
    {
        [Fact]
        public void Main_DeletesEmptyProgramFilesFolders_AndLeavesOthers()
        {
            const string emptyDir = "/dev/shm/ProgramFilesFolder";
            const string fullDir = "/ProgramFilesFolder";
            Directory.CreateDirectory(emptyDir);
            Directory.CreateDirectory(fullDir);
            File.WriteAllText(Path.Combine(fullDir, "kept.txt"), "kept");
            try
            {
                object result = null;
                // The entry point is invoked statically with no arguments; its boxed int return
                // value is compared with 0 below.
                var output = ConsoleCapture.Of(() => result = Assembly.Load("PostInstallationCleaner").EntryPoint.Invoke(null, null));

                Assert.Equal(0, result);
                Assert.False(Directory.Exists(emptyDir));
                Assert.True(File.Exists(Path.Combine(fullDir, "kept.txt")));
                Assert.Contains("Deleted empty 'ProgramFilesFolder' from /dev/shm", output);
                // Reporting a deletion from the root would print "from /" followed by a newline,
                // so its absence shows the full folder was skipped.
                Assert.DoesNotContain("from /\n", output);
            }
            finally
            {
                // The full folder is removed with its file; the empty one is removed only if the
                // program left it in place.
                Directory.Delete(fullDir, true);
                if (Directory.Exists(emptyDir))
                {
                    Directory.Delete(emptyDir);
                }
            }
        }
    }
}
