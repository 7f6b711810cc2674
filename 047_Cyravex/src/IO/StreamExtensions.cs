/*
 * Saves the rest of a stream to a file, creating or overwriting it, by copying through
 * PathHelper.CopyStream; with a progress callback the source must support Length.
 */
using System;
using System.IO;

namespace Cyravex.IO
{
    public static class StreamExtensions
    {
        public static void ToFile(this Stream source, string targetPath, Action<double> progressCallback = null)
        {
            if (source == null)
            {
                throw new ArgumentException("source");
            }
            if (string.IsNullOrEmpty(targetPath))
            {
                throw new ArgumentException("targetPath");
            }

            using (Stream targetFile = File.Create(targetPath))
            {
                PathHelper.CopyStream(source, targetFile, progressCallback);
            }
        }
    }
}
