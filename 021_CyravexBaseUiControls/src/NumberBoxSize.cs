namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the size of a <see cref="NumberBox"/>. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="NumberBox.Size"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum NumberBoxSize
    {
        /// <summary>
        /// Represents the small size: <code>NumberBoxStyleSmallSize</code>
        /// </summary>
        Small,

        /// <summary>
        /// Represents the large size: <code>NumberBoxStyleLargeSize</code>
        /// </summary>
        Large
    }
}
