/*
 * Wraps GZipStream for whole byte arrays and for stream-to-stream copies in both directions. In
 * the stream overloads, disposing the gzip wrapper also closes the stream handed to it, so
 * outStream is closed after Compress and inStream after Decompress.
 */
using System.IO;
using System.IO.Compression;

namespace Cyravex.IO
{
   public class GZipHelper
    {
        /// <summary>
        /// Compress given byte data using gzip compression
        /// </summary>
        /// <param name="bytes">The bytes to compress</param>
        /// <returns>A byte array of compressed data</returns>
        public static byte[] Compress(byte[] bytes)
        {
            using (MemoryStream compressedStream = new MemoryStream())
            {
                using (GZipStream gZipStream = new GZipStream(compressedStream, CompressionMode.Compress))
                {
                    gZipStream.Write(bytes, 0, bytes.Length);
                    // Closing before ToArray writes the final gzip block and footer, without which
                    // the array would be incomplete; ToArray still works on the closed memory
                    // stream.
                    gZipStream.Close();

                    return compressedStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Compress given data (in given PathStream) and store result in outStream.
        /// </summary>
        /// <param name="inStream">Data stream whichis to be compressed</param>
        /// <param name="outStream">compressed output data stream</param>
        public static void Compress(Stream inStream, Stream outStream, int maxBufferSize)
        {
            // The usings dispose in reverse order, so the BufferedStream flushes its pending bytes
            // into the gzip stream before that stream writes its footer.
            using (GZipStream gzStream = new GZipStream(outStream, CompressionMode.Compress))
            using (BufferedStream bstream = new BufferedStream(gzStream, maxBufferSize))
            {
                // maxBufferSize sets how many bytes are gathered before each write into the
                // compressor.
                inStream.CopyTo(bstream);
            }
        }

        /// <summary>
        /// Decompress given byte data using gzip decompression
        /// </summary>
        /// <param name="bytes">The bytes to decompress</param>
        /// <returns>A byte array of decompressed data</returns>
        public static byte[] Decompress(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            using (GZipStream gzStream = new GZipStream(stream, CompressionMode.Decompress))
            using (MemoryStream decompressedOutputStream = new MemoryStream())
            {
                // Reads in 4 KB chunks until Read returns 0, since the decompressed size is not
                // known up front.
                byte[] buffer = new byte[4096];
                int read;
                while ((read = gzStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    decompressedOutputStream.Write(buffer, 0, read);
                }
                return decompressedOutputStream.ToArray();
            }
        }

        /// <summary>
        /// Decompress gzipped data in given an write the decompressed data in outStream
        /// </summary>
        /// <param name="inStream">Compressed input data</param>
        /// <param name="outStream">outd decompressed result data</param>
        public static void Decompress(Stream inStream, Stream outStream)
        {
            using (GZipStream zipStream = new GZipStream(inStream, CompressionMode.Decompress))
            {
                zipStream.CopyTo(outStream);
            }
        }
    }
}
