namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the size of a <see cref="Button"/>. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="Button.ButtonSizeProperty"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum ButtonSize
    {
        /// <summary>
        /// Represents the large size: <code>ButtonStyleLargeMinWidth</code>, <code>ButtonStyleLargeHeight</code>,
        /// <code>ButtonStyleLargeAlignIndent</code>, <code>ButtonStyleLargeIconIndent</code>.
        /// </summary>
        Large,

        /// <summary>
        /// Represents the small size: <code>ButtonStyleSmallMinWidth</code>, <code>ButtonStyleSmallHeight</code>,
        /// <code>ButtonStyleSmallAlignIndent</code>, <code>ButtonStyleSmallIconIndent</code>.
        /// </summary>
        Small,

        /// <summary>
        /// Represents the circle size: <code>ButtonStyleCircleWidth</code>, <code>ButtonStyleCircleHeight</code>.
        /// </summary>
        Circle
    }
}
