namespace Cyravex.IO
{
    /// <summary>
    /// Lists the possible results when reading file system properties.
    /// </summary>
    public enum FileStates
    {
        /// <summary>
        /// Ok is zero; UnauthorizedAccess is 1 and Unknown is 0x63.
        /// </summary>
        Ok,
        UnauthorizedAccess = 0x00000001,
        Unknown = 0x63,
    }
}
