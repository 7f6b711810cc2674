/*
 * Holds the inputs of one zip operation: archive path, sources for packing, source-to-target pairs
 * for updating, a target folder or stream, compression level, progress callbacks and the action to
 * run. Each constructor fills only the members for its case; the rest keep their defaults, which
 * are an empty list, dictionary or string, or null. Each Check method validates one case against
 * the file system at call time and reports a problem as false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Cyravex.IO.Zip
{
    public class ZipProperties
    {
        #region constructors

        public ZipProperties(string archivePath, IEnumerable<string> sourcePaths)
            : this(archivePath)
        {
            // Passing null replaces the empty default with null, which CheckPackParameters then
            // rejects.
            SourcePaths = sourcePaths;
        }

        public ZipProperties(string archivePath, IDictionary<string, string> sourceAndTargetPaths)
            : this(archivePath)
        {
            SourceAndTargetPaths = sourceAndTargetPaths;
        }

        public ZipProperties(string archivePath, string targetPath)
            : this(archivePath)
        {
            TargetPath = targetPath;
        }

        /// <summary>
        /// The constructor that takes only streams skips this one and leaves ArchivePath null, so
        /// every Check method returns false for such an instance.
        /// </summary>
        private ZipProperties(string archivePath)
        {
            ArchivePath = archivePath;
        }

        public ZipProperties(string archivePath, IEnumerable<string> sourcePaths, MemoryStream targetStream)
             : this(archivePath, sourcePaths)
        {
            TargetStream = targetStream;
        }

        public ZipProperties(MemoryStream targetStream, Dictionary<string, Stream> sourceStreams)
        {
            TargetStream = targetStream;
            SourceStreams = sourceStreams;
        }

        #endregion

        #region properties

        public string ArchivePath { get; }
        public CompressionLevels CompressionLevel { get; set; }
        /// <summary>
        /// SourceAndTargetPaths and SourcePaths are get-only and set only by their constructors,
        /// while SourceStreams can be replaced at any time.
        /// </summary>
        public IDictionary<string, string> SourceAndTargetPaths { get; } = new Dictionary<string, string>();
        public IEnumerable<string> SourcePaths { get; } = new List<string>();
        public Dictionary<string, Stream> SourceStreams { get; set; } = new Dictionary<string, Stream>();
        public Action<int, int> ProgressPack { get; set; }
        public Action<int, int> ProgressUnpack { get; set; }
        public string TargetPath { get; set; }
        public MemoryStream TargetStream { get; }
        public ZipActions? ZipAction { get; set; }
        public string ZipRootDirectory { get; set; } = string.Empty;
        #endregion

        #region functions

        public bool CheckPackParameters()
        {
            if (string.IsNullOrEmpty(ArchivePath))
            {
                //just "zip" is a bad argument call
                return false;
            }
            if (SourcePaths == null)
            {
                //the source path should exist if the Action is "pack"
                return false;
            }

            // Each source must be a non-empty path to an existing file or folder; an empty
            // SourcePaths passes.
            foreach (var source in SourcePaths)
            {
                if (string.IsNullOrEmpty(source))
                {
                    //the inner value of target source may not be null
                    return false;
                }
                else if (!File.Exists(source) && !Directory.Exists(source))
                {
                    //the source values are files or directories and must exist
                    return false;
                }
            }
            return true;
        }

        public bool CheckUnpackParameters()
        {
            if (string.IsNullOrEmpty(ArchivePath))
            {
                //just "unzip" is a bad argument call
                return false;
            }
            // Unlike packing, unpacking needs an archive that already exists, while the target
            // folder only needs a name and may be missing.
            if (!File.Exists(ArchivePath))
            {
                //the archive file should exist
                return false;
            }
            if (string.IsNullOrEmpty(TargetPath))
            {
                //the target path should be given
                return false;
            }

            return true;
        }

        public bool CheckUpdateParameters()
        {
            if (string.IsNullOrEmpty(ArchivePath))
            {
                return false;
            }
            if (SourceAndTargetPaths == null)
            {
                return false;
            }

            // Keys are sources that must exist on disk; values are targets that only need to be
            // non-empty.
            foreach (var sourceAndTargetPath in SourceAndTargetPaths)
            {
                if (string.IsNullOrEmpty(sourceAndTargetPath.Key))
                {
                    //the inner value of target source may not be null
                    return false;
                }
                else if (string.IsNullOrEmpty(sourceAndTargetPath.Value))
                {
                    //the inner value of target source may not be null
                    return false;
                }
                else if (!File.Exists(sourceAndTargetPath.Key) && !Directory.Exists(sourceAndTargetPath.Key))
                {
                    //the source values are files or directories and must exist
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
