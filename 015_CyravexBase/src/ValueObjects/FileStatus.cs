namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// Enum, das den Projektdatei-Status enthält.
    /// </summary>
    public enum FileStatus
    {
        /// <summary>
        /// Status of a server project file.
        /// </summary>
        Standard = 0,
        Locked = 1,
        ReadOnly = 2,
        NotFound = 3,
        Unauthorized = 4,
        Gone = 5,
        InvalidVersion = 6,
        Error = 7,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        NotFoundOrAccessDenied,
        WrongPassword
    }
}
