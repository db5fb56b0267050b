/*
 * Formats each log line with the logger name, a clock time and the caller's member, short file
 * path and line, and writes it to the console. When built with storeToFile, the logger also keeps
 * every line in memory, and Dispose writes the whole buffer to a timestamped text file in the temp
 * folder. Without storeToFile, nothing is buffered or written to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace TbtDchInstallerShared
{
    public class ConsoleLogger : ILogger, IDisposable
    {
        private readonly string _name;
        /// <summary>
        /// Created only when storeToFile is true; Log relies on it staying null otherwise.
        /// </summary>
        private readonly List<string> _logBuffer;
        private readonly bool _storeToFile;

        public ConsoleLogger(string name, bool storeToFile = false)
        {
            _name = name;
            _storeToFile = storeToFile;
            if (_storeToFile)
            {
                _logBuffer = new List<string>();
            }
        }

        public void Log(string strMessage,
            [CallerMemberName]string member = "",
            [CallerFilePath]string filepath = "",
            [CallerLineNumber]int line = 0)
        {
            var filename = _ToShortFileName(filepath);
            string message = $"{_name}: {DateTime.Now:hh:mm:ss.fff} [{member}@{filename}:{line}] {strMessage}";
            Console.WriteLine(message);
            _logBuffer?.Add(message);
        }

        public void Dispose()
        {
            _FlushToFile();
        }

        // call it only once, on application exit
        private void _FlushToFile()
        {
            if (!_storeToFile)
            {
                return;
            }

            using (var writer = File.CreateText(_GetLogFileName()))
            {
                foreach (var message in _logBuffer)
                {
                    writer.WriteLine(message);
                }
            }
        }

        private string _GetLogFileName()
        {
            // The name carries a seconds-resolution timestamp, and File.CreateText replaces any
            // file already at that name.
            return $"{Path.GetTempPath()}\\{_name}_log_{DateTime.Now:yyyy_MM_dd_hh_mm_ss}.txt";
        }

        private static string _ToShortFileName(string filepath, int nameTokensCnt = 2)
        {
            // Keeps the last nameTokensCnt backslash-separated parts, so
            // "C:\src\Shared\ConsoleLogger.cs" becomes "Shared\ConsoleLogger.cs"; shorter paths
            // come back unchanged.
            var tokens = filepath.Split('\\');
            if (tokens.Count() <= nameTokensCnt)
            {
                return string.Join("\\", tokens);
            }

            return string.Join("\\", tokens.Skip(tokens.Count() - nameTokensCnt));
        }
    }
}
