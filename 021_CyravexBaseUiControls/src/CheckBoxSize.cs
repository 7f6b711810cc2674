namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the size of a <see cref="CheckBox"/>. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="CheckBox.Size"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum CheckBoxSize
    {
        /// <summary>
        /// Represents the small size: <code>CheckboxStyleSmallSize</code>
        /// </summary>
        Small,

        /// <summary>
        /// Represents the large size: <code>CheckboxStyleLargeSize</code>
        /// </summary>
        Large
    }
}
