namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the size of a <see cref="ListBox"/> row content. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="ListBox.RowStyleProperty"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum ListBoxRowStyle
    {
        /// <summary>
        /// Each row's height will be auto-adjusted to fit the content,
        /// which is defined in <code>ContentStyleLarge</code>.
        /// </summary>
        Large,

        /// <summary>
        /// Each row's height will be auto-adjusted to fit the content,
        /// which is defined in <code>ContentStyleSmall</code>.
        /// </summary>
        Small,

        /// <summary>
        /// Each row's height will be auto-adjusted to fit the custom-defined content.
        /// </summary>
        Custom
    }
}
