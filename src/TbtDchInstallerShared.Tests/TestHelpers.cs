/*
 * Helpers shared by the tests. They provide a logger that keeps message text, a temporary working
 * directory that is undone on dispose, and capture of console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xunit;

// the tests run on Linux, and change the working directory, PATH and the console's output
[assembly: SupportedOSPlatform("linux")]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TbtDchInstallerShared.Tests
{
    /// <summary>
    /// The caller-info parameters are ignored, so tests can compare plain message strings only.
    /// </summary>
    internal class ListLogger : ILogger
    {
        public readonly List<string> Messages = new List<string>();

        public void Log(string strMessage,
            [CallerMemberName] string member = "",
            [CallerFilePath] string filepath = "",
            [CallerLineNumber] int line = 0)
        {
            Messages.Add(strMessage);
        }
    }

    // makes a new temporary folder (or a subfolder of it) the working directory; Dispose restores the old one and removes the folder
    internal class TempWorkingDirectory : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the old directory is saved before it
        /// changes.
        /// </summary>
        private readonly string _previous = Environment.CurrentDirectory;

        public readonly string Root = Directory.CreateTempSubdirectory("tbt test ").FullName;

        public TempWorkingDirectory(string subfolder = "")
        {
            // An empty subfolder makes Root itself the working directory; "bin" gives Root/bin,
            // created if missing.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Root, subfolder)).FullName;
        }

        public void WriteScript(string name, string commands)
        {
            // The name is relative to the current working directory; the shebang lets the script
            // run as a program.
            File.WriteAllText(name, "#!/bin/sh\n" + commands + "\n");
            // The owner-execute bit is needed for the file to be started as a process.
            File.SetUnixFileMode(name, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }

        public void Dispose()
        {
            // The old directory is restored first, so the process is not left inside the folder
            // being deleted.
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Root, true);
        }
    }

    internal static class ConsoleCapture
    {
        public static string Of(Action action)
        {
            // The previous writer is restored in finally even if the action throws, in which case
            // the exception propagates and nothing is returned.
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }

            return writer.ToString();
        }
    }
}
