namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents possible style types of a <see cref="ProgressBar"/>. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="Cyravex.Base.Ui.Controls.ProgressBar.StyleProperty"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum ProgressBarStyle
    {
        /// <summary>
        /// The size increases in width, and decreases screen real estate.
        /// </summary>
        Nano,

        /// <summary>
        /// The size adds height, in percent of text above, to tell a steps progress.
        /// </summary>
        Mini,

        /// <summary>
        /// The size decreases in width, but increases real estate, or the other way round.
        /// </summary>
        Normal,
    }
}
