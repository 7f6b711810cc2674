/*
 * Appends the plugin version and the database version to the host process's main window title.
 * Both are read from VersionInfo.txt files next to the executing assembly, one of them in a
 * Database subfolder, and the title is written through the Win32 SetWindowText call. If either
 * marker text is already in the title, nothing is done, so repeated calls do not stack versions.
 */
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Process = System.Diagnostics.Process;

namespace Desktop.Plugin.SizerCore
{
    internal static class VersionInfoProvider
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool SetWindowText(nint hwnd, string lpString);

        public static void InitVersionInfo()
        {
            // SetWindowText with version information
            // Manually show versions in app title

            const string SizerPluginString = " - SizerPlugin Version: ";
            const string SizerDBString = " - SizerDB Version: ";
            string? sProgramPath;

            string title;
            IntPtr hwnd;
            Process p = Process.GetCurrentProcess();
            title = p.MainWindowTitle;
            // Either marker in the title means a version was already added, so the whole update is
            // skipped.
            if (
                 // Title not already set?
                 (-1 == title.IndexOf(SizerPluginString, StringComparison.InvariantCulture))
                 && (-1 == title.IndexOf(SizerDBString, StringComparison.InvariantCulture))
                )
            {
                hwnd = p.MainWindowHandle;
                sProgramPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string versionInfoFileName = sProgramPath + @"\VersionInfo.txt";
                if (File.Exists(versionInfoFileName))
                {
                    // Set plugin version info at app title
                    using StreamReader versionInfoFile = new StreamReader(versionInfoFileName);
                    // Peek returns -1 for an empty file, so the title is only changed when there
                    // is text; just the first line is used as the plugin version.
                    if (0 <= versionInfoFile.Peek())
                    {

                        string? line = versionInfoFile.ReadLine();
                        // The title variable is updated as well, so the database part below is
                        // appended after the plugin part instead of replacing it.
                        title = title + SizerPluginString + line;
                        SetWindowText(hwnd, title);
                    }
                }
                string databasePath = sProgramPath + @"\Database";
                string versionInfoDb = databasePath + @"\VersionInfo.txt";
                if (Directory.Exists(databasePath) && File.Exists(versionInfoDb))
                {
                    // Set Database version info at app title
                    using StreamReader versionInfoFile = new StreamReader(versionInfoDb);
                    if (0 <= versionInfoFile.Peek())
                    {
                        // Stays "???" when no line starts with "VersionString".
                        string dbVersion = "???";
                        string? line;
                        // Every line is scanned, so the last matching line wins.
                        while ((line = versionInfoFile.ReadLine()) != null)
                        {
                            if (line.StartsWith("VersionString"))
                            {
                                int pos = line.IndexOf('=');
                                // Keeps the text after the first '=': "VersionString=2.1" gives
                                // "2.1"; with no '=', IndexOf returns -1, nothing is removed and
                                // the whole line is kept.
                                dbVersion = line.Remove(0, pos + 1);
                            }
                        }
                        title = title + SizerDBString + dbVersion;
                        SetWindowText(hwnd, title);
                    }
                }
            }
        }
    }
}
