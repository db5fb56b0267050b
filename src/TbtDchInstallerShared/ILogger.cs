/*
 * Logging contract whose optional parameters let the compiler fill in the calling member, source
 * file and line.
 */
using System.Runtime.CompilerServices;

namespace TbtDchInstallerShared
{
    public interface ILogger
    {
        void Log(string strMessage,
            [CallerMemberName] string member = "",
            [CallerFilePath] string filepath = "",
            [CallerLineNumber] int line = 0);
    }
}
