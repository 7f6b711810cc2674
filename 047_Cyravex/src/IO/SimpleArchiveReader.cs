/*
 * Reads the records written by SimpleArchiveWriter from a stream the caller owns; the BinaryReader
 * is never disposed, so the stream stays open.
 */
using System.IO;

namespace Cyravex.IO
{
    public class SimpleArchiveReader
    {
        #region fields

        private readonly BinaryReader _reader;

        #endregion

        #region constructors

        public SimpleArchiveReader(Stream stream)
        {
            _reader = new BinaryReader(stream);
        }

        #endregion

        #region function members

        public bool Read(ref SimpleArchiveTuple tuple)
        {
            try
            {
                tuple.Path = _reader.ReadString();
                tuple.BufferSize = _reader.ReadInt32();
                tuple.Buffer = _reader.ReadBytes(tuple.BufferSize);
            }
            catch (EndOfStreamException)
            {
                // Only running out of data in the path or the length ends the loop; ReadBytes
                // returns fewer bytes instead of throwing when data is short.
                return false;
            }
            return true;
        }

        #endregion
    }
}
