/*
 * Static helpers for file system paths: adding and stripping trailing separators, common prefixes,
 * relative and upward paths between folders, existence and lock checks, and stream copying with
 * progress. Several methods build on each other: GetReversePath uses AddLastSeparator and
 * RemoveLastSeparator, GetRootPathDelta uses AddLastSeparator, and GetPathFileInfo relies on the
 * timed Exists. The relative-path routine calls into the Windows shell library, so it works only
 * where that library is present.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Cyravex.IO
{
    public static class PathHelper
    {
        #region fields

        /// <summary>
        /// The endings are compared case-sensitively, so '.TIA' is not matched.
        /// </summary>
        private const string TiaCloudDottedExtension = ".tiacloud";
        private const string TiaCloudExtension = "tiacloud";
        private const string TiaDottedExtension = ".tia";
        private const string TiaExtension = "tia";

        #endregion

        #region external api calls

        /// <summary>
        /// Writes a relative path from pszFrom to pszTo into the buffer and returns 0 on failure;
        /// each attribute argument tells whether its path is a folder or a file.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "PathRelativePathTo")]
        [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "no need to have it in an extra class")]
        private static extern int PathRelativePathTo(StringBuilder pszPath, string pszFrom,
            int dwAttrFrom, string pszTo, int dwAttrTo);

        #endregion

        #region functions

        public static string AddLastSeparator(string path)
        {
            return AddLastSeparator(path, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Appends a separator only when the path does not already end with one: 'C:\temp' becomes
        /// 'C:\temp\', and 'C:\temp\' is returned unchanged.
        /// </summary>
        public static string AddLastSeparator(string path, char directorySeparator)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            return path.EndsWith(directorySeparator.ToString(CultureInfo.InvariantCulture)) ? path : path + directorySeparator.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copy stream from input to output... and call optionally progress
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        /// <param name="progressCallback"></param>
        public static void CopyStream(Stream inputFile, Stream outputFile, Action<double> progressCallback)
        {
            // Progress is output length over input length, so after 8192 of 16384 bytes it reports
            // 0.5; when a callback is given, both streams must support Length.
            byte[] buffer = new byte[8192];
            int bytes;
            while ((bytes = inputFile.Read(buffer, 0, buffer.Length)) > 0)
            {
                outputFile.Write(buffer, 0, bytes);

                if (progressCallback != null)
                {
                    progressCallback((double)outputFile.Length / inputFile.Length);
                }
            }
        }

        /// <summary>
        /// Checks if file exists in given timespan. If not, the method returns false.
        /// </summary>
        /// <param name="path">path to a file</param>
        /// <param name="timeout">max waiting period</param>
        /// <returns>true if file exists; otherwise false</returns>
        public static bool Exists(string path, int timeout = 1000)
        {
            // File.Exists runs on a pool thread so that a slow path cannot block the caller for
            // more than timeout milliseconds; on timeout the method returns false while the check
            // keeps running in the background.
            var fileExistsTask = Task.Factory.StartNew(
                () => File.Exists(path),
                CancellationToken.None,
                TaskCreationOptions.DenyChildAttach,
                TaskScheduler.Default);

            return fileExistsTask.Wait(timeout) && fileExistsTask.Result;
        }

        public static string GetFileNameWithoutTiaExtension(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return fileName;
            }
            // Replace removes every occurrence, not just the ending: 'a.tia' becomes 'a', and
            // 'b.tia.x.tia' becomes 'b.x'.
            if (fileName.EndsWith(TiaCloudDottedExtension))
            {
                return fileName.Replace(TiaCloudDottedExtension, string.Empty);
            }
            if (fileName.EndsWith(TiaDottedExtension))
            {
                return fileName.Replace(TiaDottedExtension, string.Empty);
            }
            return fileName;
        }

        public static string GetPathDelta(string pathA, string pathB)
        {
            if (string.IsNullOrEmpty(pathA))
            {
                throw new ArgumentNullException("pathA");
            }
            if (string.IsNullOrEmpty(pathB))
            {
                throw new ArgumentNullException("pathB");
            }
            var deltaPath = new StringBuilder();

            // Compares character by character, case-sensitively, and stops at the first
            // difference: 'C:\a\bc' and 'C:\a\bd' give 'C:\a\b'.
            for (int i = 0; i < pathA.Length && i < pathB.Length; ++i)
            {
                if (pathA[i] != pathB[i])
                {
                    break;
                }
                deltaPath.Append(pathA[i]);
            }

            return deltaPath.ToString();
        }

        ///<summary>
        /// Gets file information from path.
        ///</summary>
        ///<param name="path">File path.</param>
        ///<returns>Returns FileInfo which contains file information about path. Returns null, if the file does not exist.</returns>
        public static FileInfo GetPathFileInfo(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            // Uses the timed Exists, so a path that takes longer than one second to answer also
            // yields null.
            if (!Exists(path))
            {
                return null;
            }

            // System.IO.FileInfo is spelled out because the unqualified FileInfo here is the
            // returned type, which carries Platform and Name.
            var fileInfo = new System.IO.FileInfo(path);
            var extension = Path.GetExtension(path);

            // Name drops the extension; any extension other than exactly '.tiacloud' counts as
            // TIAClassic.
            return new FileInfo
            {
                LastWriteTime = fileInfo.LastWriteTime,
                Name = Path.GetFileNameWithoutExtension(path),
                Path = path,
                Platform = extension == TiaCloudDottedExtension ? FilePlatforms.TIAPlus : FilePlatforms.TIAClassic
            };
        }

        /// <summary>
        /// Yields the attribute value for the native call: 0x10 for an existing folder, 0x80 for an
        /// existing file; a path that is neither throws FileNotFoundException.
        /// </summary>
        private static int GetPathKind(string path)
        {
            var dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                return 0x10;
            }

            var file = new System.IO.FileInfo(path);
            if (file.Exists)
            {
                return 0x80;
            }

            throw new FileNotFoundException();
        }

        /// <summary>
        /// Creates relative path from given paths.
        /// </summary>
        public static string GetRelativePath(string from, string to)
        {
            var fromKind = GetPathKind(from);
            var toKind = GetPathKind(to);

            // The native routine writes into this 260-character buffer, and a failed call (return
            // 0) becomes an ArgumentException.
            var sb = new StringBuilder(260);
            if (PathRelativePathTo(sb, from, fromKind, to, toKind) == 0)
            {
                throw new ArgumentException("Can not create relative path from these parameters.");
            }
            return sb.ToString();
        }

        public static string GetReversePath(string rootPath, string path)
        {
            return GetReversePath(rootPath, path, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Builds the upward path from path to rootPath and appends the name when path is a file.
        /// For root 'C:\r' and file 'C:\r\a\f.txt' the recursion counts 'C:\r\a\f.txt' and
        /// 'C:\r\a', giving '..\..\' and then '..\..\f.txt'; for the folder 'C:\r\a\b' the result
        /// is '..\..\'.
        /// </summary>
        public static string GetReversePath(string rootPath, string path, char directorySeparator)
        {
            string reversePath = string.Empty;
            GetReversePath(rootPath, new DirectoryInfo(path), ref reversePath, directorySeparator);

            if (DirectoryHelper.IsDirectory(path))
            {
                return reversePath;
            }
            reversePath = AddLastSeparator(reversePath, directorySeparator);
            return reversePath + Path.GetFileName(path);
        }

        public static void GetReversePath(string rootPath, DirectoryInfo directory, ref string reversePath, char directorySeparator)
        {
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (string.IsNullOrEmpty(rootPath))
            {
                throw new ArgumentNullException("rootPath");
            }
            if (rootPath == null)
            {
                throw new ArgumentNullException("rootPath");
            }

            // Stops at the file system root, so a path outside rootPath climbs all the way up.
            if (directory.Parent == null)
            {
                return;
            }

            string dirSepString = directorySeparator.ToString(CultureInfo.InvariantCulture);
            // The root is compared in the same trailing-separator form as the folder's full name,
            // so 'C:\r' and 'C:\r\' both match.
            var lastPath = directory.FullName.EndsWith(dirSepString) ? AddLastSeparator(rootPath) : RemoveLastSeparator(rootPath);
            if (directory.FullName == lastPath)
            {
                return;
            }

            // Adds a separator in front unless the text already starts with one, then prefixes
            // '..', so each level adds '..\' and the first call yields '..\'.
            if (reversePath.Length == 0 || reversePath[0] != dirSepString[0])
            {
                reversePath = reversePath.Insert(0, dirSepString);
            }
            reversePath = reversePath.Insert(0, "..");

            GetReversePath(rootPath, directory.Parent, ref reversePath, directorySeparator);
        }

        public static string GetRootPathDelta(string rootDirectory, string directory)
        {
            string relativeDir = AddLastSeparator(rootDirectory);
            // Folders get a trailing separator before the comparison, so root 'C:\p' and folder
            // 'C:\p\src' give 'src\'; a path outside the root comes back whole, with the separator
            // added if it is a folder.
            string currentDir = DirectoryHelper.IsDirectory(directory) ? AddLastSeparator(directory) : directory;

            // first check whether root dir matches current dir
            if (currentDir.StartsWith(relativeDir))
            {
                // cut off the path, so that only the relevant path parts are in the project
                return currentDir.Substring(relativeDir.Length);
            }
            return currentDir;
        }

        public static bool IsOpen(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            try
            {
                // Opening for read and closing at once is the whole test, and any IOException
                // counts as open. FileNotFoundException derives from IOException, so a missing
                // file also returns true, while access errors propagate.
                using (new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }

        public static bool IsValidFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            // Checks only against Path.GetInvalidFileNameChars, so a name containing '/' is
            // invalid.
            return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public static string RemoveLastSeparator(string path)
        {
            return RemoveLastSeparator(path, Path.DirectorySeparatorChar);
        }

        public static string RemoveLastSeparator(string path, char directorySeparator)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            // Removes at most one trailing separator, so a path ending in two separators keeps
            // one.
            return path.EndsWith(directorySeparator.ToString(CultureInfo.InvariantCulture)) ? path.Substring(0, path.Length - 1) : path;
        }

        /// <summary>
        /// Tries to check whether the given file exists or not. <para />
        /// In case of access denied or and other error both the method return false.
        /// </summary>
        public static bool TryExists(string path)
        {
            // Any exception maps to false, and unlike Exists there is no timeout.
            try
            {
                return File.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
