/*
 * Builds an archive record; buffersize is stored as given and sets how many bytes get written.
 */
namespace Cyravex.IO
{
    public class SimpleArchiveFactory
    {
        #region function members

        public static SimpleArchiveTuple CreateTuple(string path, byte[] buffer, int buffersize)
        {
            return new SimpleArchiveTuple { Path = path, BufferSize = buffersize, Buffer = buffer };
        }

        #endregion
    }
}
