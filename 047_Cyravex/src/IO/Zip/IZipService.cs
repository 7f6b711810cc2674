/*
 * Declares the zip operations the program uses. These cover packing sources into archives,
 * unpacking them, and listing entries and folders by search pattern. They also cover reading
 * single entries as streams, adding and removing entries, copying, and validating, optionally
 * against a certificate and expected signatures. Several operations come both with plain arguments
 * and with a ZipProperties object, and listing and reading accept either an archive path or an
 * open stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Cyravex.IO.Zip
{
    /// <summary>
    /// Creates, reads, changes, unpacks and validates zip archives.
    /// </summary>
    public interface IZipService
    {
        /// <summary>
        /// decides the action for a state when the given properties name none
        /// </summary>
        Func<ZipExceptionStatus, ZipActions> GetActionOnException { get; set; }

        event Action<string> ZipArchiveChanged;

        void Add(string archivePath, string filePath, Stream content);

        void Add(string archivePath, Dictionary<string, Stream> files);

        /// <summary>
        /// Adds the given entries into an archive that lives in a caller-owned memory stream rather
        /// than a file.
        /// </summary>
        void AddFiles(MemoryStream sourceZip, Dictionary<string, Stream> files);

        void CopyArchive(ZipProperties settings);

        int GetArchivContentCount(ZipProperties settings);

        IEnumerable<string> GetArchiveContent(string archivePath);

        Dictionary<string, Stream> GetArchiveContentInternal(string archivePath, IEnumerable<string> preferredPaths);

        IEnumerable<string> GetDirectories(string archivePath, string searchPattern);

        IEnumerable<string> GetDirectories(Stream archiveStream, string searchPattern);

        /// <summary>
        /// The calculator receives each named entry's stream and an int and returns a ulong; the
        /// result maps entry names to those values.
        /// </summary>
        IDictionary<string, ulong> GetFileHashes(string archivePath, IEnumerable<string> fileNames, Func<Stream, int, ulong> hashCalculator);

        IEnumerable<string> GetFiles(string archivePath, string searchPattern);

        IEnumerable<string> GetFiles(Stream archiveStream, string searchPattern);

        IEnumerable<string> GetFilesContent(string archivePath, string searchPattern, string targetPath);

        bool PackArchive(string archivePath, bool overrideExistingsItems, params string[] sourcePaths);

        bool PackArchive(ZipProperties properties);

        bool PackArchiveRecursively(ZipProperties properties);

        Stream Read(string archivePath, string fileName);

        Stream Read(Stream archiveStream, string fileName);

        void Remove(string archivePath, params string[] paths);

        bool UnpackArchive(string archivePath, bool overrideExistingsItems, string targetPath);

        bool UnpackArchive(ZipProperties properties);

        bool UpdateArchive(ZipProperties properties);

        bool ValidateArchive(ZipProperties properties, X509Certificate2 certificate, IEnumerable<string> expectedSignatures);

        bool ValidateArchive(ZipProperties properties);
    }
}
