namespace Cyravex.IO.Zip
{
    /// <summary>
    /// Provides the state information about an exception created.
    /// </summary>
    public enum ZipExceptionStatus
    {
        /// <summary>
        /// Whether the clash in the archive was a file or a folder.
        /// </summary>
        ExistingFile,
        ExistingFolder,

        // an entry of an update is already in the archive
        Update,
    }
}
