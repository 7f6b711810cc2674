using System.Diagnostics;

namespace Cyravex
{
    /// <summary>
    /// Starts a program, or opens a document or web address with the program the system associates with it.
    /// </summary>
    public static class ProcessHelper
    {
        public static Process StartProcess(string fileName)
        {
            return StartProcess(new ProcessStartInfo(fileName));
        }

        public static Process StartProcess(string fileName, string arguments)
        {
            return StartProcess(new ProcessStartInfo(fileName, arguments ?? string.Empty));
        }

        /// <summary>
        /// Starts through the shell, so that a URL or a document opens in its associated program.
        /// </summary>
        public static Process StartProcess(ProcessStartInfo startInfo)
        {
            startInfo.UseShellExecute = true;
            return Process.Start(startInfo);
        }
    }
}
