/*
 * Appends each entry as a line to a text file and periodically trims the file to its newest rows.
 * The path comes from the "Path" property and defaults to log.txt. Relative paths are resolved
 * against a base folder, which is the entry assembly's folder unless one is passed in. The
 * containing directory is created at construction, so an unusable path makes construction throw.
 */
namespace Cyravex.Logging.Targets
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Cyravex.Reflection;

    internal class FileTarget : LogTargetBase
    {
        public const string PathProperty = "Path";

        private readonly string _basePath;

        private int _writeCounter;

        public FileTarget(IReadOnlyDictionary<string, string> properties)
            : this(properties, AssemblyHelper.EntryAssemblyFolder)
        {
        }

        public FileTarget(IReadOnlyDictionary<string, string> properties, string basePath)
            : base(properties)
        {
            _basePath = basePath;
            this.CreateLogDirectory();
        }

        private int MaxRows => this.GetValue("MaxRows", 10000);

        internal string Path
        {
            get
            {
                var path = this.GetValue(PathProperty, "log.txt");

                // A rooted path is used as given; "logs/app.txt" becomes that path under the base
                // folder.
                if (System.IO.Path.IsPathRooted(path))
                {
                    return path;
                }

                return System.IO.Path.Combine(_basePath, path);
            }
        }

        private void CreateLogDirectory()
        {
            var directoryName = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(this.Path));
            if (directoryName != null)
            {
                Directory.CreateDirectory(directoryName);
            }
        }

        public override void Log(Log entry)
        {
            this.WriteToFile(entry);
            this.TruncateLogFile();
        }

        /// <summary>
        /// Trimming happens at most once per 25 writes. With MaxRows 10000 and 10025 lines, the 25
        /// oldest lines are dropped. With fewer lines than MaxRows the count is negative, Skip
        /// removes nothing, and the file is rewritten unchanged.
        /// </summary>
        private void TruncateLogFile()
        {
            if (_writeCounter < 25)
            {
                return;
            }

            var content = File.ReadAllLines(Path);
            var linesToSkip = content.Length - MaxRows;
            var newContent = content.Skip(linesToSkip);
            File.WriteAllLines(Path, newContent);
            _writeCounter = 0;
        }

        private void WriteToFile(Log entry)
        {
            using (var logWriter = File.AppendText(this.Path))
            {
                logWriter.WriteLine(entry.ToString());
                logWriter.Flush();
            }

            _writeCounter++;
        }
    }
}
