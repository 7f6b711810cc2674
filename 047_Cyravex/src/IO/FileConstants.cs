namespace Cyravex.IO
{
    /// <summary>
    /// File name extensions and search patterns, laid out like <see cref="DirectoryConstants" />.
    /// </summary>
    public struct FileConstants
    {
        public struct Extensions
        {
            public const string Backup = ".bak";
            public const string Dll = ".dll";
            public const string Htm = ".htm";
            public const string Log = ".log";
            public const string Xml = ".xml";
            public const string Zip = ".zip";
        }

        public struct SearchPatterns
        {
            /// <summary>
            /// Wildcard pattern that matches every executable file.
            /// </summary>
            public const string AnyExe = "*.exe";
        }
    }
}
