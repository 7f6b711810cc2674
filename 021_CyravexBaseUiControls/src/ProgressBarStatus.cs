namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents possible status types of a <see cref="ProgressBar"/>. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="ProgressBar.StatusProperty"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum ProgressBarStatus
    {
        /// <summary>
        /// The progress is coloured Blue.
        /// </summary>
        Ok,

        /// <summary>
        /// The progress is coloured Red.
        /// </summary>
        Warning,

        /// <summary>
        /// The progress is coloured Yellow.
        /// </summary>
        Error,
    }
}
