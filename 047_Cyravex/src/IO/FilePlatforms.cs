namespace Cyravex.IO
{
    /// <summary>
    /// Lists the system functions to determine whether a file is stored on the local system. With
    /// several operating systems it is possible to store a file externally (but virtuellay on the
    /// system), thus e.g. the file is physically stored in the cloud.
    /// </summary>
    public enum FilePlatforms
    {
        /// <summary>
        /// Local when the file is physically on this machine, Cloud when it is only present
        /// virtually.
        /// </summary>
        Local,
        Cloud,
        None,
        Unknown,
        TIAClassic,
        TIAPlus,
    }
}
