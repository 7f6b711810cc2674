/*
 * Writes each record as a length-prefixed path, a 32-bit byte count and that many bytes from
 * Buffer, which must hold at least BufferSize bytes.
 */
using System.IO;

namespace Cyravex.IO
{
    public class SimpleArchiveWriter
    {
        #region fields

        private readonly BinaryWriter _writer;

        #endregion

        #region constructors

        public SimpleArchiveWriter(Stream stream)
        {
            _writer = new BinaryWriter(stream);
        }

        #endregion

        #region function members

        public void Write(SimpleArchiveTuple tuple)
        {
            _writer.Write(tuple.Path);
            _writer.Write(tuple.BufferSize);
            _writer.Write(tuple.Buffer, 0, tuple.BufferSize);
        }

        public void CloseWriter()
        {
            // Closing the BinaryWriter also closes the underlying stream.
            _writer.Close();
        }

        #endregion
    }
}
