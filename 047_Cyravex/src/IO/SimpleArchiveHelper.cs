/*
 * Combines SimpleArchive with gzip. Packing writes the plain archive to a temporary file and then
 * compresses it into the target, and unpacking decompresses to a temporary file before extracting.
 */
using System.IO;

namespace Cyravex.IO
{
    public class SimpleArchiveHelper
    {
        /// <summary>
        /// standard maximum buffer size in byte
        /// </summary>
        public const int MaxBufferSize = 65536;

        /// <summary>
        /// Creates a SimpleArchive with given SimpleArchive, with data from given path, with compression gzip and extension .sag, and save result in given archiveFile
        /// </summary>
        public static void CreateAndCompress(SimpleArchive sa, string archiveFile, string path)
        {
            string tempFile = Path.GetTempFileName();
            using (var ms = File.Create(tempFile))
            {
                // Entries keep their full paths because useRelativePath is false, and every file
                // below path is included.
                sa.Create(ms, path, "*.*", false);
                // Rewinds so that compression reads the archive from its start;
                // GZipHelper.Compress also closes result.
                ms.Position = 0;
                var result = File.Create(archiveFile);
                GZipHelper.Compress(ms, result, SimpleArchiveHelper.MaxBufferSize);
            }
            File.Delete(tempFile);
        }

        /// <summary>
        /// Decompress given archive file with gzip decompression and extract simple archive ito given destination path
        /// </summary>
        public static void DecompressAndExtract(SimpleArchive sa, string archiveFile, string destinationPath)
        {
            var inputFile = new System.IO.FileInfo(archiveFile);
            var cFileinfo = new System.IO.FileInfo(Path.GetTempFileName());
            using (FileStream cFile = cFileinfo.Create())
            {
                    using (var inFile = inputFile.OpenRead())
                    {
                        GZipHelper.Decompress(inFile, cFile);
                    }
                // The decompressed archive is rewound and read from the same temporary file, which
                // is deleted once the using block has closed it.
                cFile.Position = 0;
                sa.Extract(cFile, destinationPath);
            }

            File.Delete(cFileinfo.FullName);
        }

    }
}
