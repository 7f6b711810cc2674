namespace Cyravex.IO
{
    /// <summary>
    /// Plain mutable record of a path, a byte buffer and a separate buffer size field.
    /// </summary>
    public struct SimpleArchiveTuple
    {
        public string Path;

        public int BufferSize;

        public byte[] Buffer;
    }
}
