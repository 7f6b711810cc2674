/*
 * Packs files into a flat archive of consecutive records (path, then length, then bytes) and
 * unpacks them again. Create walks a folder or takes a single file, reads each file fully into
 * memory and passes it to SimpleArchiveWriter; Extract reads records lazily through
 * SimpleArchiveReader and writes each one to disk. The stream overloads leave the stream to the
 * caller, while the path overloads open and close the file themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Cyravex.IO
{
    public class SimpleArchive
    {
        #region constants

        public const string FileExtension = ".sa";

        #endregion

        #region function members

        public void Create(string archiveFile, string path, string searchPattern, bool useRelativePath)
        {
            if (string.IsNullOrEmpty(archiveFile))
            {
                throw new ArgumentNullException("archiveFile");
            }
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (string.IsNullOrEmpty(searchPattern))
            {
                throw new ArgumentNullException("searchPattern");
            }

            // The archive's folder must exist first, because File.Create fails when the parent
            // folder is missing.
            var directoryPath = Path.GetDirectoryName(archiveFile);

            if (!string.IsNullOrEmpty(directoryPath) && !Directory.Exists(directoryPath))
            {
                DirectoryHelper.CreateDirectoryRecursively(directoryPath, false);
            }

            using (Stream stream = CreateFile(archiveFile))
            {
                Create(stream, path, searchPattern, useRelativePath);
            }
        }

        public void Create(Stream stream, string path, string searchPattern, bool useRelativePath)
        {
            var archiveWriter = new SimpleArchiveWriter(stream);

            if (DirectoryHelper.IsDirectory(path))
            {
                foreach (var filePath in DirectoryHelper.GetFilesRecursively(path, searchPattern))
                {
                    WriteFileToArchive(archiveWriter, filePath, useRelativePath);
                }
            }
            else
            {
                WriteFileToArchive(archiveWriter, path, useRelativePath);
            }
        }

        public Stream CreateFile(string archiveFile)
        {
            // Appends '.sa' when it is missing, so 'backup' becomes 'backup.sa'; an existing file
            // is overwritten.
            return !archiveFile.EndsWith(FileExtension) ? File.Create(archiveFile + FileExtension) : File.Create(archiveFile);
        }

        public void Extract(string archiveFile, string destinationPath)
        {
            using (var fileStream = File.OpenRead(archiveFile))
            {
                Extract(fileStream, destinationPath);
            }
        }

        public void Extract(Stream stream, string destinationPath)
        {
            if (string.IsNullOrEmpty(destinationPath))
            {
                // An empty destination means the current folder.
                destinationPath = ".";
            }

            foreach (SimpleArchiveTuple tuple in ReadTuples(stream))
            {
                WriteFile(tuple, destinationPath);
            }
        }

        public IEnumerable<string> GetTableOfContents(string archiveFile)
        {
            using (var fileStream = File.OpenRead(archiveFile))
            {
                // ToList runs the lazy reader to the end while the file is still open, since the
                // bare query would read from a closed stream; every entry's bytes are read too,
                // not just the paths.
                return ReadTuples(fileStream).Select(t => t.Path).ToList();
            }
        }

        public IEnumerable<byte> ReadFile(string path)
        {
            // File.Open with only a mode asks for read-write access without sharing, so read-only
            // or locked files throw; the file stays open until the caller finishes enumerating.
            using (var reader = new BinaryReader(File.Open(path, FileMode.Open)))
            {
                int pos = 0;
                int length = (int)reader.BaseStream.Length;

                while (pos < length)
                {
                    yield return reader.ReadByte();
                    pos++;
                }
            }
        }

        public IEnumerable<SimpleArchiveTuple> ReadTuples(Stream stream)
        {
            var reader = new SimpleArchiveReader(stream);
            var tuple = new SimpleArchiveTuple();

            // The stream must stay open while this sequence is enumerated; reading stops when the
            // reader reports the end.
            while (reader.Read(ref tuple))
            {
                yield return tuple;
            }
        }

        public void WriteFile(SimpleArchiveTuple tuple, string destinationPath)
        {
            // A rooted entry path is written to that exact location and destinationPath is
            // ignored; a relative one is joined with a backslash, so 'out' and 'src\a.txt' give
            // 'out\src\a.txt'.
            string fileName = Path.IsPathRooted(tuple.Path) ? tuple.Path : string.Format("{0}\\{1}", destinationPath, tuple.Path);

            DirectoryHelper.CreateDirectoryRecursively(fileName, true);

            using (var fileStream = File.Create(fileName))
            {
                var binWriter = new BinaryWriter(fileStream);
                binWriter.Write(tuple.Buffer);
                binWriter.Close();
            }
        }

        protected void WriteFileToArchive(SimpleArchiveWriter archiveWriter, string path, bool useRelativePath)
        {
            var bytes = ReadFile(path).ToArray();

            string fileName = path;

            // With useRelativePath the drive root is cut off, so 'C:\data\a.txt' is stored as
            // 'data\a.txt'; otherwise the path is stored as given.
            if (useRelativePath)
            {
                var root = Path.GetPathRoot(path);
                if (!string.IsNullOrEmpty(root))
                {
                    fileName = PathHelper.GetRootPathDelta(root, path);
                }
            }
            var tuple = SimpleArchiveFactory.CreateTuple(fileName, bytes, bytes.Length);
            archiveWriter.Write(tuple);
        }

        #endregion
    }
}
