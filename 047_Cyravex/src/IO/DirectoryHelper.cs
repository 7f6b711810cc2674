namespace Cyravex.IO
{
    /// <summary>
    /// Directory helpers used by the archive and path code.
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// Creates the directory and its parents; for a file path (<paramref name="isFilePath" />)
        /// the directory that will hold the file.
        /// </summary>
        public static void CreateDirectoryRecursively(string path, bool isFilePath)
        {
            var directory = isFilePath ? Path.GetDirectoryName(path) : path;
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        public static IEnumerable<string> GetFilesRecursively(string path, string searchPattern)
        {
            return Directory.EnumerateFiles(path, string.IsNullOrEmpty(searchPattern) ? "*" : searchPattern, SearchOption.AllDirectories);
        }

        /// <summary>
        /// Deletes the folder with all its files and subfolders, file by file, reporting the share done (0 to 1). A missing
        /// folder counts as deleted.
        /// </summary>
        public static void DeleteAll(string path, Action<double> progress)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                progress?.Invoke(1);
                return;
            }

            var files = Directory.GetFiles(path, "*", SearchOption.AllDirectories);
            for (var i = 0; i < files.Length; i++)
            {
                File.SetAttributes(files[i], FileAttributes.Normal);
                File.Delete(files[i]);
                progress?.Invoke((double)(i + 1) / (files.Length + 1));
            }

            Directory.Delete(path, true);
            progress?.Invoke(1);
        }

        public static bool IsDirectory(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Whether a file can be written into the existing directory: a probe file is created there and removed again.
        /// </summary>
        public static bool HasWritePermission(string directory)
        {
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
            {
                return false;
            }

            var probePath = Path.Combine(directory, Path.GetRandomFileName());
            try
            {
                using (new FileStream(probePath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                {
                }

                return true;
            }
            catch (Exception exception) when (exception is UnauthorizedAccessException or IOException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// What the program shows of a project file: name, path, time of last change and platform.
    /// </summary>
    public class FileInfo
    {
        public DateTime LastWriteTime { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public FilePlatforms Platform { get; set; }

        /// <summary>
        /// The cloud project's id (cloud entries of the recent-project list are matched by it).
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Whether the local file is there now.
        /// </summary>
        public bool Exists => !string.IsNullOrEmpty(Path) && File.Exists(Path);

        /// <summary>
        /// Whether the local file can be read now: UnauthorizedAccess when opening it is refused.
        /// </summary>
        public FileStates State
        {
            get
            {
                if (!Exists)
                {
                    return FileStates.Ok;
                }

                try
                {
                    using (new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                    }

                    return FileStates.Ok;
                }
                catch (UnauthorizedAccessException)
                {
                    return FileStates.UnauthorizedAccess;
                }
                catch (IOException)
                {
                    return FileStates.Unknown;
                }
            }
        }

        /// <summary>
        /// Reads the local file's time of last change again.
        /// </summary>
        public void Refresh()
        {
            if (Platform == FilePlatforms.Local && Exists)
            {
                LastWriteTime = File.GetLastWriteTime(Path);
            }
        }

        /// <summary>
        /// Points this entry at the file at <paramref name="path" /> (a file on disk is a local file) and reads its data.
        /// </summary>
        public void Refresh(string path)
        {
            Path = path;
            Name = System.IO.Path.GetFileName(path);
            if (Platform == FilePlatforms.Unknown)
            {
                Platform = FilePlatforms.Local;
            }

            Refresh();
        }
    }
}
