using System;

namespace Cyravex.IO.Zip
{
    /// <summary>
    /// A zip archive could not be created, read, changed or unpacked.
    /// </summary>
    public class ZipException : Exception
    {
        public ZipException(string message)
            : base(message)
        {
        }

        public ZipException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
