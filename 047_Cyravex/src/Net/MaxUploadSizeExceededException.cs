// Written for this build: the error of an upload whose file exceeds the size limit (077's ServerTiaFileService throws it).
using System;

namespace Cyravex.Net
{
    /// <summary>
    /// A file is larger than the server accepts for an upload.
    /// </summary>
    public class MaxUploadSizeExceededException : Exception
    {
        public MaxUploadSizeExceededException(string fileName, double fileSizeInMegabyte, double maxFileSizeInMegabyte)
            : base($"The file '{fileName}' ({fileSizeInMegabyte:0.##} MB) exceeds the upload limit of {maxFileSizeInMegabyte:0.##} MB.")
        {
            FileName = fileName;
            FileSizeInMegabyte = fileSizeInMegabyte;
            MaxFileSizeInMegabyte = maxFileSizeInMegabyte;
        }

        public string FileName { get; }

        public double FileSizeInMegabyte { get; }

        public double MaxFileSizeInMegabyte { get; }
    }
}
