namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the size of an <see cref="Icon"/>. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="Icon.SizeProperty"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum IconSize
    {
        /// <summary>
        /// Represents the micro size: <code>IconSizeMicroWidth</code>, <code>IconSizeMicroHeight</code>.
        /// </summary>
        Micro,

        /// <summary>
        /// Represents the small size: <code>IconSizeSmallWidth</code>, <code>IconSizeSmallHeight</code>.
        /// </summary>
        Small,

        /// <summary>
        /// Represents the medium size: <code>IconSizeMediumWidth</code>, <code>IconSizeMediumHeight</code>.
        /// </summary>
        Medium,

        /// <summary>
        /// Represents the large size: <code>IconSizeLargeWidth</code>, <code>IconSizeLargeHeight</code>.
        /// </summary>
        Large,

        /// <summary>
        /// Represents the huge size: <code>IconSizeHugeWidth</code>, <code>IconSizeHugeHeight</code>.
        /// </summary>
        Huge
    }
}
