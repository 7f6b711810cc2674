namespace Cyravex.IO.Zip
{
    /// <summary>
    /// Defines whether compression will be applied when files are added to the zip archive.
    /// </summary>
    public enum CompressionLevels
    {
        /// <summary>
        /// Compression applied when files are added to the archive, from low to high.
        /// </summary>
        Low,
        Middle,
        High,
    }
}
