using System.IO;
using System.Linq;
using C1.C1Zip;
using Cyravex.Collections.Generic;
using Cyravex.IO.Zip;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace Cyravex.Windows.Extensions.ComponentOne.Zip
{
	/// <summary>
	/// Represents a service for creating e.g. a new zip archive or archive an folder
	/// </summary>
	public class ZipService : IZipService
	{
		#region Properties and events

		/// <summary>
		/// Determines the zip action, if none is set at the passed properties.
		/// </summary>
		public Func<ZipExceptionStatus, ZipActions> GetActionOnException { get; set; }

		public event Action<string>? ZipArchiveChanged;

		#endregion

		#region Private methods

		#region Unpack zip states

		/// <summary>
		/// Extracts all files within the archive to target-folder.
		/// </summary>
		/// <param name="archivPath">Source path to archive</param>
		/// <param name="targetPath">Target path, the extracted files are stored to</param>
		/// <param name="extractProgress">If not null, this method is called for each extracted file</param>
		private static bool ExtractArchive(string archivPath, string targetPath, Action<int, int>? extractProgress)
		{
			try
			{
                using (var zipArchiv = new C1ZipFile())
                {
                    if (!Directory.Exists(targetPath))
                    {
                        Directory.CreateDirectory(targetPath);
                    }

                    // This part will acquire a lock on the file. Use MemoryStream to release the lock afterwards.
                    byte[] archiveBytes = File.ReadAllBytes(archivPath);
                    // Opens an in-memory copy, so the archive file is not held open while entries
                    // are read or extracted.
                    zipArchiv.Open(new MemoryStream(archiveBytes));

                   	if (extractProgress == null)
                   	{
                   		ExtractFolderContent(zipArchiv.Entries, targetPath);
                   	}
                   	else
                   	{
                   		// Directory entries are excluded from the total because only file names
                   		// are counted in the handler below.
                   		var sumUnpackCount = zipArchiv.Entries.Count(item => !item.Attributes.HasFlag(FileAttributes.Directory));
var currentUnpackCount = 0;
var currentFile = string.Empty;

                   		// Progress can be raised several times for the same file, so the counter
                   		// only advances when the file name changes.
                   		ZipProgressEventHandler zipProgressEventHandler = (sender, args) =>
                   		{
                   			if (currentFile == args.FileName) return;

                   			currentUnpackCount++;
                   			currentFile = args.FileName;
                   			extractProgress(currentUnpackCount, sumUnpackCount);
                       	};

                       	// The handler is removed after extraction so the callback is not kept on
                       	// the archive object.
                       	zipArchiv.Progress += zipProgressEventHandler;
                       	ExtractFolderContent(zipArchiv.Entries, targetPath);
                       	zipArchiv.Progress -= zipProgressEventHandler;
                   	}

                    return true;
                }
			}
			catch (Exception ex)
			{
				// Every failure, including a bad checksum or a path outside the target, is
				// rethrown as ZipException with the original as inner exception.
				throw new ZipException($"Extraction of an archive failed. Look at inner exception: {ex}", ex);
			}
		}

		/// <summary>
		/// Checks every CRC and every entry path before anything is written, so a failing archive
		/// leaves no partial output in the target folder.
		/// </summary>
		private static void ExtractFolderContent(C1ZipEntryCollection entries, string targetPath)
		{
			// An archive with no entries passes this check.
			if(!ValideArchive(entries)) throw new ZipException($"Bad checksum");
			foreach (var entry in entries)
			{
				// Rejects entries whose names resolve outside the target folder, for example
				// "../x.txt".
				if (!IsInsideFolder(targetPath, Path.Combine(targetPath, entry.FileName)))
					throw new ZipException($"Entry '{entry.FileName}' is located outside of the target path.");
			}
			entries.ExtractFolder(targetPath);
        }

		/// <summary>
		/// Compares full paths so that ".." segments in entry names are resolved before the check.
		/// An empty base means the current directory.
		/// </summary>
		private static bool IsInsideFolder(string basePath, string path)
		{
			var fullBase = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
			// The trailing separator keeps a sibling folder from matching. Without it,
			// "C:\out2\a.txt" would pass for base "C:\out".
			if (!Path.EndsInDirectorySeparator(fullBase))
				fullBase += Path.DirectorySeparatorChar;

			var fullPath = Path.GetFullPath(path);
			// The comparison ignores case, so "C:\Out\a.txt" counts as inside "c:\out".
			return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
		}

        #endregion

        #region C1 Zip states

		private static void AddFilesRecursive(C1ZipEntryCollection entries, string path, int pathLevel)
		{
			foreach (var file in Directory.GetFiles(path))
			{
				entries.Add(file, pathLevel);
			}

			foreach (var directory in Directory.GetDirectories(path))
			{
				AddFilesRecursive(entries, directory, pathLevel + 1);
			}
		}

        private static bool CreateArchiv(string archivPath, IEnumerable<string>? sourcePaths, Action<int, int>? createProgress)
		{
            if (string.IsNullOrEmpty(archivPath))
                throw new ZipException("Zip-Archive is empty or null.");

            // Returns false for a root path, which has no directory name.
            var directoryName = Path.GetDirectoryName(archivPath);
            if (directoryName == null)
                return false;
            if (!Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);

            // To get the size of the progress bar
            var enumeratedPaths = sourcePaths?.ToList() ?? new List<string>();
			// Only the folder of the first distinct source directory is packed, recursively with
			// all files. Source paths in other folders are not added. A source that does not exist
			// in its folder still makes that folder the one packed.
			var masterDirectory = enumeratedPaths.Select(sourcePath => new FileInfo(sourcePath).DirectoryName).Distinct().FirstOrDefault();

			try
			{
                using (var zipArchive = new C1ZipFile())
                {
                    zipArchive.Create(archivPath);
					zipArchive.OpenBatch();
                    Action<C1ZipFile> addingFiles = zipArchiv =>
                    {
						// If that folder does not exist, nothing is added and the archive is left
						// empty.
						if(Directory.Exists(masterDirectory)) zipArchiv.Entries.AddFolder(masterDirectory, "*.*", true);
					};

					if (createProgress == null)
					{
						addingFiles(zipArchive);
					}
                    else
                    {
						// The progress total is the number of source paths, not the number of
						// files found in the folder. The current count can therefore exceed the
						// total.
						var sumPackCount = enumeratedPaths.Count;
                    	var currentPackCount = 0;
						var currentFile = string.Empty;

                        ZipProgressEventHandler zipProgressEventHandler = (sender, args) =>
						{
							if (currentFile == args.FileName) return;
							
							currentPackCount++;
							currentFile = args.FileName;
							createProgress(currentPackCount, sumPackCount);
						};

                    	zipArchive.Progress += zipProgressEventHandler;
                        addingFiles(zipArchive);
                    	zipArchive.Progress -= zipProgressEventHandler;
					}
                }

                // Success is reported only by whether the archive file exists after the archive is
                // closed.
                return File.Exists(archivPath);
            }
            catch (Exception ex)
            {
				throw new ZipException($"Creation of an archive failed. Look at inner exception: {ex}", ex);
			}
        }

		/// <summary>
		/// Generates an archive name with a counting postfix, that does not exist yet.
		/// </summary>
		private static string CreateUniqueArchiveName(string archivePath)
		{
			var counter = 1;
			while (true)
			{
				// Example: "C:\a\data.zip" becomes "C:\a\data(1).zip", then "data(2).zip" if that
				// exists. The extension is always ".zip", whatever the input had.
				var fileName = Path.GetFileNameWithoutExtension(archivePath);
				var directoryName = Path.GetDirectoryName(archivePath);
				// A root path has no directory, so an empty name is returned instead.
				if (directoryName == null)
					return string.Empty;

				var uniqueName = fileName + "(" + counter + ").zip";
				var uniquePath = Path.Combine(directoryName, uniqueName);
				if (!File.Exists(uniquePath))
					return uniquePath;

				counter++;
			}
		}

		private ZipActions GetZipAction(ZipProperties properties, ZipExceptionStatus status)
		{
			ArgumentNullException.ThrowIfNull(properties);

			// An action already set on the properties wins. Otherwise the GetActionOnException
			// callback decides.
			ZipActions? zipAction = properties.ZipAction ?? GetActionOnException(status);
			if (!zipAction.HasValue)
				throw new ZipException("no zip action defined");

			// Stores the chosen action on the properties, so a later call with the same properties
			// skips the callback.
			properties.ZipAction = zipAction;
			return properties.ZipAction.Value;
		}

		private bool ZipArchive(Stream targetStream, ZipProperties properties)
		{
			ArgumentNullException.ThrowIfNull(targetStream);
			ArgumentNullException.ThrowIfNull(properties);

			var zipArchiv = new C1ZipFile();
			try
			{
				zipArchiv.Create(targetStream);

				foreach (var sourcePath in properties.SourcePaths)
				{
					zipArchiv.Entries.Add(sourcePath);
				}

				foreach (var sourceStream in properties.SourceStreams)
				{
					zipArchiv.Entries.Add(sourceStream.Value, sourceStream.Key);
				}
			}
			finally
			{
				zipArchiv.Close();
			}
			return true;
		}

        private static bool ZipArchive(string archivPath, ZipActions zipAction, IDictionary<string, string> sourceAndTargetPaths)
        {
            if (string.IsNullOrEmpty(archivPath))
                throw new ZipException("Zip-Archive is empty or null.");
            if (!File.Exists(archivPath))
                throw new ZipException("Zip-Archive does not exist at "+ archivPath);

            var zipArchiv = new C1ZipFile();
            try
            {   
                zipArchiv.Open(archivPath);
				zipArchiv.OpenBatch();

                foreach (var sourceAndTargetPath in sourceAndTargetPaths)
                {
                    // Entry names use '/', so the lookup key is normalized. The unnormalized value
                    // is still passed to Add.
                    var targetPath = sourceAndTargetPath.Value.Replace("\\", "/");// Replace due to zip path format
                    // With All, every file is added. With Update, only existing entries are
                    // replaced. With Add, only new entries are added. Any other action adds
                    // nothing.
                    if (zipAction == ZipActions.All)
                    {
                        zipArchiv.Entries.Add(sourceAndTargetPath.Key, sourceAndTargetPath.Value);
                    }
                    else if(zipArchiv.Entries.Contains(targetPath))
                    {
                        if(zipAction == ZipActions.Update)
                            zipArchiv.Entries.Add(sourceAndTargetPath.Key, sourceAndTargetPath.Value);
                    }
                    else
                    {
                        if(zipAction == ZipActions.Add)
                            zipArchiv.Entries.Add(sourceAndTargetPath.Key, sourceAndTargetPath.Value);
                    }
                }

            }
            finally
            {
                // The batch is closed before the archive so the pending changes are written first.
                zipArchiv.CloseBatch();
                zipArchiv.Close();
            }
            return File.Exists(archivPath);
        }

		private static bool ZipArchiveRecursively(string archivPath, IEnumerable<string> sourcePaths)
		{
			if (string.IsNullOrEmpty(archivPath))
				throw new ZipException("Zip-Archive is empty or null.");

			var directoryName = Path.GetDirectoryName(archivPath);
			if (directoryName == null)
				return false;
			if (!Directory.Exists(directoryName))
				Directory.CreateDirectory(directoryName);

			var zipArchiv = new C1ZipFile();
			try
			{
				zipArchiv.Create(archivPath);

				foreach (var sourcePath in sourcePaths)
				{
					if (File.Exists(sourcePath))
					{
						zipArchiv.Entries.Add(sourcePath);
					}
					else
					{
						// A directory source gets its own entry, then its files. Each nested
						// folder level raises pathLevel by one.
						zipArchiv.Entries.Add(sourcePath);
						AddFilesRecursive(zipArchiv.Entries, sourcePath, 1);
					}
				}
			}
			finally
			{
				zipArchiv.Close();
			}
			return File.Exists(archivPath);
		}

        #endregion

        private static bool ValideArchive(C1ZipEntryCollection entries)
		{
			// All returns true for an empty archive, so an archive with no entries counts as
			// valid.
			return entries.All(entry => entry.CheckCRC32());
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Add additional files to an existing archive.
		/// </summary>
		/// <param name="archivePath">Location where to create/modify archive</param>
		/// <param name="filePath">Inside of the zip file, the filePath behaves the same as passed <paramref name="filePath"/> </param>
		/// <param name="content">The binary content of the file, that is to add.</param>
		/// <exception cref="ZipException"></exception>
		public void Add(string archivePath, string filePath, Stream content)
		{
			if (string.IsNullOrEmpty(filePath))
				throw new ArgumentNullException(nameof(filePath));

			// For one file the Add(string, Dctionary) can be called too
			Add(archivePath, new Dictionary<string, Stream>()
			{
				{ filePath, content }
			});
		}

		/// <summary>
		/// Add additional files to an existing archive.
		/// </summary>
		/// <param name="archivePath">Location where to create/modify archive</param>
		/// <param name="files">the destination file is the key, the stream is the value</param>
		public void Add(string archivePath, Dictionary<string, Stream> files)
		{
			if (string.IsNullOrEmpty(archivePath)) 
				throw new ArgumentNullException(nameof(archivePath));

			// The using declaration disposes the archive when the method ends, which also ends the
			// batch opened below.
			using var zipFile = new C1ZipFile(archivePath);

			zipFile.OpenBatch();
			foreach (var entry in files)
			{
				// Keys are entry names and values are the content streams.
				zipFile.Entries.Add(entry.Value, entry.Key);
			}
		}

		/// <summary>
		/// Adds files to an existing zip-archive which is stored as memory stream
		/// </summary>
		/// <param name="sourceZip">An empty or existing memory-archive-stream</param>
		/// <param name="files">which files shall be added</param>
		public void AddFiles(MemoryStream sourceZip, Dictionary<string, Stream> files)
		{
			ArgumentNullException.ThrowIfNull(sourceZip);

			var zipArchiv = new C1ZipFile();
			try
			{
				zipArchiv.Open(sourceZip);

				foreach (var entry in files)
				{
					zipArchiv.Entries.Add(entry.Value, entry.Key);
				}
			}
			finally
			{
				zipArchiv.Close();
			}
		}

		/// <summary>
		/// Copies the source zip to target path, using the provided file names, if not null. If files is null
		/// the files are unaffected
		/// </summary>
		/// <param name="settings">Required properties for <c>CopyArchive</c>, including <c>SourceStream</c></param>
		public void CopyArchive(ZipProperties settings)
		{
			ArgumentNullException.ThrowIfNull(settings);

			if (string.IsNullOrEmpty(settings.ArchivePath) || !File.Exists(settings.ArchivePath))
				throw new ZipException("source zip path is invalid: " + settings.ArchivePath);

			try
			{
				// Duplicate source names are collapsed by the set.
				var sourceFiles = new HashSet<string>(settings.SourcePaths);
				if (!sourceFiles.Any())
				{
					// With no selected names, the whole archive file is copied. An existing target
					// is overwritten.
					File.Copy(settings.ArchivePath, settings.TargetPath, true);
					return;
				}

				using var sourceZip = new C1ZipFile(settings.ArchivePath);
                using var targetZip = new C1ZipFile(settings.TargetPath, true);
				targetZip.OpenBatch();
				foreach (var entry in sourceZip.Entries.Where(entry => sourceFiles.Contains(entry.FileName)))
				{
					using var stream = entry.OpenReader();
					// Copied entries keep their original date.
					targetZip.Entries.Add(stream, entry.FileName, entry.Date);
				}
			}
			catch (Exception ex)
			{
				throw new ZipException($"Copying an archive failed.(source zip:'{settings.ArchivePath}';target zip:'{settings.TargetPath}')", ex);
			}
		}

		/// <summary>
		/// Returns the number of entries of the archive, or -1 if the archive does not exist.
		/// </summary>
		/// <param name="settings">Properties containing the archive path.</param>
		public int GetArchivContentCount(ZipProperties settings)
		{
			ArgumentNullException.ThrowIfNull(settings);

			if (!string.IsNullOrEmpty(settings.ArchivePath) && File.Exists(settings.ArchivePath))
			{
				using var zipFile = new C1ZipFile(settings.ArchivePath);
				return zipFile.Entries.Count;
			}

			return -1;
		}

		/// <summary>
		/// Returns all files and folders that are contained in the archive.
		/// </summary>
		/// <param name="archivePath">Path to archive.</param>
		/// <returns></returns>
		public IEnumerable<string> GetArchiveContent(string archivePath)
		{
			if (string.IsNullOrEmpty(archivePath)) throw new ArgumentNullException(nameof(archivePath));
			
			return GetArchiveContentInternal(archivePath, new List<string>()).Keys;
		}

		/// <summary>
		/// Returns the entries of the archive with their streams. If <paramref name="preferredPaths"/> contains paths,
		/// only these entries are returned.
		/// </summary>
		/// <param name="archivePath">Path to archive.</param>
		/// <param name="preferredPaths">Entries to return; all entries if empty.</param>
		public Dictionary<string, Stream> GetArchiveContentInternal(string archivePath, IEnumerable<string> preferredPaths)
		{
			if (string.IsNullOrEmpty(archivePath)) throw new ArgumentNullException(nameof(archivePath));

			var zipArchiv = new C1ZipFile();
			var result = new Dictionary<string, Stream>();
			try
			{
				// This part will acquire a lock on the file. Use MemoryStream to release the lock afterwards.
				byte[] archiveBytes = File.ReadAllBytes(archivePath);
				zipArchiv.Open(new MemoryStream(archiveBytes));

				// Only a List is honored as a filter. Any other sequence is treated as empty, and
				// all entries are returned.
				var paths = preferredPaths as List<string> ?? new List<string>();
				if (!paths.Any())
				{
					// ToDictionary throws if two entries share a name. The readers read from the
					// in-memory copy, not from the file.
					result.AddRange(zipArchiv.Entries.ToDictionary(entry => entry.FileName, entry => entry.OpenReader()), true);
				}
				else
				{
					result.AddRange(zipArchiv.Entries.Where(entry => paths.Contains(entry.FileName))
						.ToDictionary(entry => entry.FileName, entry => entry.OpenReader()), true);
				}
			}
			finally
			{
				zipArchiv.Close();
			}

			return result;
		}

		/// <summary>
		/// Gets all directories with the archive matching the given search pattern.
		/// </summary>
		/// <param name="archivePath">The file path to the archive.</param>
		/// <param name="searchPattern">The search pattern to use.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="archivePath"/> or <paramref name="searchPattern"/> is null or empty.</exception>
		public IEnumerable<string> GetDirectories(string archivePath, string searchPattern)
		{
			if (string.IsNullOrEmpty(archivePath)) throw new ArgumentNullException(nameof(archivePath));
			if (string.IsNullOrEmpty(searchPattern)) throw new ArgumentNullException(nameof(searchPattern));

			// The file stream lives only until the overload returns. This works because that
			// overload returns a finished list.
			using var fileStream = File.OpenRead(archivePath);

			return GetDirectories(fileStream, searchPattern);
		}

		/// <summary>
		/// Gets all directories with the archive matching the given search pattern.
		/// </summary>
		/// <param name="archiveStream">The Measurement archive file stream. The stream is never disposed.</param>
		/// <param name="searchPattern">The search pattern to use.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="archiveStream"/> or <paramref name="searchPattern"/> is null or empty.</exception>
		public IEnumerable<string> GetDirectories(Stream archiveStream, string searchPattern)
		{
			ArgumentNullException.ThrowIfNull(archiveStream);
			if (string.IsNullOrEmpty(searchPattern)) throw new ArgumentNullException(nameof(searchPattern));

			// Turns a wildcard pattern into an anchored regex. For example, "*.txt" becomes
			// "^.*\.txt$" and "a?" becomes "^a.$". Matching ignores case.
			var searchRegex = new Regex("^" + Regex.Escape(searchPattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

			using var archive = new C1ZipFile(archiveStream);
			// The result is materialized with ToList because the archive is disposed when the
			// method returns.
			return archive.Entries
				.FindAll(entry => searchRegex.IsMatch(entry.FileName) && entry.Attributes.HasFlag(FileAttributes.Directory))
				.Select(entry => entry.FileName)
				.ToList();
		}

        /// <summary>
        /// Gets a list of the stored files name and calculates the file hash if defined
        /// </summary>
        /// <param name="archivePath"></param>
        /// <param name="fileNames"></param>
        /// <param name="hashCalculator"></param>
        /// <returns></returns>
        public IDictionary<string, ulong> GetFileHashes(string archivePath, IEnumerable<string> fileNames, Func<Stream, int, ulong> hashCalculator)
		{
            if (string.IsNullOrEmpty(archivePath)) throw new ArgumentNullException(nameof(archivePath));

            using var archive = new C1ZipFile(archivePath);

            var result = new Dictionary<string, ulong>();

            // Contains is evaluated once per entry against fileNames. Requested names that are not
            // in the archive are simply absent from the result.
            var entries = archive.Entries.Where(entry => fileNames.Contains(entry.FileName));
            int count = 0;
            foreach (var entry in entries)
            {
                // The second argument to the hash callback is the 1-based position of the entry
                // among the matches.
                count += 1;
                using var stream = entry.OpenReader();
                // Add throws if the archive holds two entries with the same name.
                result.Add(entry.FileName, hashCalculator(stream, count));
			}

            return result;
		}


		/// <summary>
		/// Gets all files with the archive matching the given search pattern.
		/// </summary>
		/// <param name="archivePath">The file path to the archive.</param>
		/// <param name="searchPattern">The search pattern to use.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="archivePath"/> or <paramref name="searchPattern"/> is null or empty.</exception>
		public IEnumerable<string> GetFiles(string archivePath, string searchPattern)
		{
			if (string.IsNullOrEmpty(archivePath)) throw new ArgumentNullException(nameof(archivePath));
			if (string.IsNullOrEmpty(searchPattern)) throw new ArgumentNullException(nameof(searchPattern));

			using var fileStream = File.OpenRead(archivePath);

			return GetFiles(fileStream, searchPattern);
		}

		/// <summary>
		/// Gets all files with the archive matching the given search pattern.
		/// </summary>
		/// <param name="archiveStream">The Measurement archive file stream. The stream is never disposed.</param>
		/// <param name="searchPattern">The search pattern to use.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="archiveStream"/> or <paramref name="searchPattern"/> is null or empty.</exception>
		public IEnumerable<string> GetFiles(Stream archiveStream, string searchPattern)
		{
			ArgumentNullException.ThrowIfNull(archiveStream);
			if (string.IsNullOrEmpty(searchPattern)) throw new ArgumentNullException(nameof(searchPattern));

			var searchRegex = new Regex("^" + Regex.Escape(searchPattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

			using var archive = new C1ZipFile(archiveStream);
			return archive.Entries
				.FindAll(entry => searchRegex.IsMatch(entry.FileName) && !entry.Attributes.HasFlag(FileAttributes.Directory))
				.Select(entry => entry.FileName)
				.ToList();
		}

		/// <summary>
		/// Extracts all files which match the search pattern. The target path is the location, the folder hierarchy is kept. 
		/// </summary>
		/// <param name="archivePath">The source path of the zip file.</param>
		/// <param name="searchPattern">Search pattern to get contents defined in zip files.</param>
		/// <param name="targetPath">Target path, where files are extracted to.</param>
		/// <returns>Each file as string path </returns>
		/// <exception cref="ArgumentNullException">If <paramref name="archivePath"/> is null or <paramref name="searchPattern"/> is null or <paramref name="targetPath"/> is null </exception>
		public IEnumerable<string> GetFilesContent(string archivePath, string searchPattern, string targetPath)
		{
			// This is an iterator, so these checks and all extraction run only when the result is
			// enumerated. Extraction then proceeds one entry per item.
			if (string.IsNullOrEmpty(archivePath)) 
				throw new ArgumentNullException(nameof(archivePath));

			if (string.IsNullOrEmpty(searchPattern)) 
				throw new ArgumentNullException(nameof(searchPattern));

			var searchRegex = new Regex("^" + Regex.Escape(searchPattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

            // The archive stays open until enumeration finishes or the enumerator is disposed.
            using var zipFile = new C1ZipFile(archivePath);

			var entries = zipFile.Entries.FindAll(entry => searchRegex.IsMatch(entry.FileName) && !entry.Attributes.HasFlag(FileAttributes.Directory));
			foreach (var entry in entries)
			{
				// Example: targetPath "C:\out" and entry "a/b.txt" give "C:\out\a\b.txt".
				var extractPath = Path.Combine(targetPath, entry.FileName).Replace('/', '\\');
				if (!IsInsideFolder(targetPath, extractPath))
					throw new ZipException($"Entry '{entry.FileName}' is located outside of the target path.");

				// C1 library uses / not \. Hence the directory structure has to be evaluated. 
				var directoryStructure = extractPath.Split('\\');
				// Drops the last segment to get the parent folder, "C:\out\a" in the example,
				// which must exist before Extract.
				var afterPath = string.Join("\\", directoryStructure.Take(directoryStructure.Length - 1));
				if (!Directory.Exists(afterPath)) Directory.CreateDirectory(afterPath);

				entry.Extract(extractPath);
				yield return extractPath;
			}
		}

		/// <summary>
		/// Creates a zip archiv at the passed <paramref name="archivePath"/>. If it already exists and <paramref name="overrideExistingsItems"/>
		/// is false, then a new name for the archive will be generated.
		/// </summary>
		/// <param name="archivePath">Path to create archiv. If file exist already, then a postfix is added to name</param>
		/// <param name="overrideExistingsItems">If an archive already exists, it is override completely</param>
		/// <param name="sourcePaths">files and/or folders, that will be packed</param>
		public bool PackArchive(string archivePath, bool overrideExistingsItems, params string[] sourcePaths)
		{
			if (string.IsNullOrEmpty(archivePath)) return false;
			
			// With sources given, an existing archive is replaced only if overriding is allowed.
			// Otherwise the archive is written under a numbered name.
			if (sourcePaths.Any())
			{
				return overrideExistingsItems || !File.Exists(archivePath) ? 
						   CreateArchiv(archivePath, sourcePaths, null) : 
						   CreateArchiv(CreateUniqueArchiveName(archivePath), sourcePaths, null);
			}

			if (File.Exists(archivePath)) return true;
			// With no sources, an empty zero-byte file is created. An existing file is left
			// untouched.
			File.Create(archivePath).Dispose();

			return true;
		}

		/// <summary>
		/// Creates a zip archiv at the passed <paramref name="properties"/>
		/// </summary>
		/// <param name="properties">Properties object for ZipService</param>
		public bool PackArchive(ZipProperties properties)
		{
			ArgumentNullException.ThrowIfNull(properties);

			// A target stream takes precedence over ArchivePath, and the pack parameters are then
			// not checked.
			if (properties.TargetStream != null)
				return ZipArchive(properties.TargetStream, properties);

			if (!properties.CheckPackParameters())
				throw new ArgumentNullException(nameof(properties));
			
			return CreateArchiv(properties.ArchivePath, properties.SourcePaths, properties.ProgressPack);
		}

		/// <summary>
		/// Creates a zip archive at <see cref="ZipProperties.ArchivePath"/> and packs the source paths.
		/// The files of source directories are added recursively.
		/// </summary>
		public bool PackArchiveRecursively(ZipProperties properties)
		{
			if (properties == null || !properties.CheckPackParameters())
				throw new ArgumentNullException(nameof(properties));

			return ZipArchiveRecursively(properties.ArchivePath, properties.SourcePaths);
		}

		/// <summary>
		/// Reads the stream of a file of an archive.
		/// </summary>
		/// <param name="archivePath">The file path of the archive.</param>
		/// <param name="fileName">The file name, which shall be returned. To determine the file name, call <see cref="GetArchiveContent"/>.</param>
		/// <returns>Resulting stream. This can be null, if the file cannot be opened.</returns>
		/// <exception cref="ArgumentNullException">If either argument is null or empty.</exception>
		public Stream? Read(string archivePath, string fileName)
		{
			if (string.IsNullOrEmpty(archivePath)) throw new ArgumentNullException(nameof(archivePath));
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException(nameof(fileName));

			using var fileStream = File.OpenRead(archivePath);

			return Read(fileStream, fileName);
		}

		/// <summary>
		/// Reads the stream of a file of an archive.
		/// </summary>
		/// <param name="archiveStream">The archive stream. This stream is never disposed.</param>
		/// <param name="fileName">The file name, which shall be returned. To determine the file name, call <see cref="GetArchiveContent"/>.</param>
		/// <returns>Resulting stream. This can be null, if the file cannot be opened.</returns>
		/// <exception cref="ArgumentNullException">If either argument is null or empty.</exception>
		public Stream? Read(Stream archiveStream, string fileName)
		{
			ArgumentNullException.ThrowIfNull(archiveStream);
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException(nameof(fileName));

			using var zipArchive = new C1ZipFile(archiveStream);
			// The name must match the entry name exactly, with '/' separators as stored in the
			// archive.
			var targetEntry = zipArchive.Entries.Find(entry => entry.FileName == fileName);
			var entryStream = targetEntry?.OpenReader();
			if (entryStream == null) return null;

			// Copies into memory so the returned stream stays usable after the archive and its
			// source stream are disposed. Its position is reset to the start for the caller.
			var result = new MemoryStream();
			entryStream.CopyTo(result);
			result.Seek(0, SeekOrigin.Begin);
			
			return result;
		}

		/// <summary>
		/// Deletes items from the zip archive.
		/// </summary>
		/// <param name="archivePath">The path to the zip archive</param>
		/// <param name="paths">The path within the archive to a file or folder. It should not contain any further delimiters. Except of "\".</param>
		public void Remove(string archivePath, params string[] paths)
		{
			if (string.IsNullOrEmpty(archivePath)) 
				throw new ArgumentNullException(nameof(archivePath));
			if (paths == null || !paths.Any()) 
				throw new ArgumentNullException(nameof(paths));

			using var archive = new C1ZipFile(archivePath);

			archive.OpenBatch();
			foreach (var path in paths)
			{
				var entry = archive.Entries.Find(entry => entry.FileName == path);
				// A missing path throws partway through the loop. Entries matched before it have
				// already been removed from the batch.
				if (entry == null) throw new ZipException($@"Path '{path}' not found at archive.");

				archive.Entries.Remove(entry.FileName);
			}
		}

		/// <summary>
		/// Extracts the files to <paramref name="targetPath"/>.
		/// </summary>
		/// <param name="archivePath">Source path to archive</param>
		/// <param name="overrideExistingsItems">Deletes the entire target folder, unless it is the folder of the archive</param>
		/// <param name="targetPath">Target path, the extracted files are stored to</param>
		public bool UnpackArchive(string archivePath, bool overrideExistingsItems, string targetPath)
		{
			if (!File.Exists(archivePath)) 
				return false;

			if (string.IsNullOrEmpty(targetPath)) 
				return false;

			// Without overriding, or when the target does not exist yet, files are extracted over
			// any existing content.
			if (!Directory.Exists(targetPath) || !overrideExistingsItems)
			{
				return ExtractArchive(archivePath, targetPath, null);
			}

			var archiveName = Path.GetDirectoryName(archivePath);
			// The target is not deleted when it contains the archive at any depth, because that
			// would delete the archive too. Full paths are compared, ignoring case.
			if(archiveName == null || IsInsideFolder(targetPath, archivePath))
				return ExtractArchive(archivePath, targetPath, null);

			// Delete target directory
			Directory.Delete(targetPath, true);
			// The folder is recreated empty so extraction starts clean.
			Directory.CreateDirectory(targetPath);

			return ExtractArchive(archivePath, targetPath, null);
		}

		/// <summary>
		/// Extracts the contents of a ZIP file specified in the provided <paramref name="properties"/> object.
		/// </summary>
		/// <param name="properties">An instance of <see cref="ZipProperties"/> containing the path to the ZIP file,
		/// the target extraction directory, and optional progress reporting information.</param>
		/// <returns>
		/// <c>true</c> if the extraction process was successfully completed.
		/// Throws exceptions in case of invalid input or errors during ZIP file extraction.
		/// </returns>
		public bool UnpackArchive(ZipProperties properties)
		{
			if (properties == null || !properties.CheckUnpackParameters())
				throw new ArgumentNullException(nameof(properties));

			return ExtractArchive(properties.ArchivePath, properties.TargetPath, properties.ProgressUnpack);
		}

        /// <summary>
        /// Updates the zip archive with new or overrides not containing files depending on <see cref="ZipProperties.ZipAction"/>
        /// </summary>
        /// <param name="properties"><see cref="ZipProperties"/></param>
        /// <returns> True if action was successful, false otherwise </returns>
        /// <exception cref="ZipException"></exception>
        public bool UpdateArchive(ZipProperties properties)
		{
			if (properties == null || !properties.CheckUpdateParameters())
				throw new ArgumentNullException(nameof(properties));

			var action = GetZipAction(properties, ZipExceptionStatus.Update);
			return ZipArchive(properties.ArchivePath, action, properties.SourceAndTargetPaths);
		}

		public bool ValidateArchive(ZipProperties properties, X509Certificate2 certificate, IEnumerable<string> expectedSignatures)
		{
			// Content is checked only after a signature matches, so an unsigned archive never has
			// its checksums read.
			return ValidateArchiveSignature(properties, certificate, expectedSignatures) && ValidateArchiveContent(properties);
		}

		public bool ValidateArchive(ZipProperties properties)
		{
			return ValidateArchiveContent(properties);
		}

		private bool ValidateArchiveContent(ZipProperties properties)
        {
			// The update parameter check is reused here to require a valid archive path.
			if (properties == null || !properties.CheckUpdateParameters())
				throw new ArgumentNullException(nameof(properties));

			using var zipArchiv = new C1ZipFile();
			try
			{
				// This part will acquire a lock on the file. Use MemoryStream to release the lock afterwards.
				byte[] archiveBytes = File.ReadAllBytes(properties.ArchivePath);
				zipArchiv.Open(new MemoryStream(archiveBytes));

				return ValideArchive(zipArchiv.Entries);
			}
			finally
			{
				zipArchiv.Close();
			}
		}

		private bool ValidateArchiveSignature(ZipProperties properties, X509Certificate2 certificate, IEnumerable<string> expectedSignatures)
		{
			// With no expected signatures, the archive is rejected.
			if (expectedSignatures == null || expectedSignatures.Count() == 0)
				return false;

			// A certificate without an RSA key yields null, and every signature then fails.
			using var key = certificate.GetRSAPublicKey();
			using var fileStream = File.OpenRead(properties.ArchivePath);
			foreach (var signature in expectedSignatures)
			{
				// VerifyData reads the stream to the end, so it is rewound before each signature.
				fileStream.Position = 0;
				// Any single matching signature is enough. Each one is base64 text checked with
				// SHA-512 and PKCS#1 padding over the whole archive file.
				if (key != null && key.VerifyData(fileStream, Convert.FromBase64String(signature),
					HashAlgorithmName.SHA512,
					RSASignaturePadding.Pkcs1))
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
