namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the resource type of the icon within a <see cref="BaseControl"/> resource dictionary.
    /// </summary>
    /// <remarks>
    /// This type uses a <see cref="TypeConverter"/> to be assigned within the <see cref="Resources"/> to catch
    /// the <see cref="Icon.ResourceTypeProperty"/> on the resource-dictionary.
    /// </remarks>
    public enum IconResourceType
    {
        /// <summary>
        /// The icon is associated to an <code>SvgIcon</code> defined as
        /// the style key <code>IconResourceKeySvg</code>.
        /// </summary>
        SvgIcon,

        /// <summary>
        /// The icon is associated to an <code>BitmapIcon</code> defined as
        /// the style key <code>IconResourceKeyBitmap</code>.
        /// </summary>
        BitmapIcon,

        /// <summary>
        /// The icon is associated to an <code>FontIcon</code> defined as
        /// the style key <code>IconResourceKeyFont</code>.
        /// </summary>
        FontIcon,

        /// <summary>
        /// The icon is associated to an <code>FontIcon</code> defined as
        /// the style key <code>IconResourceKeyFont</code>. The string passed via the
        /// <see cref="Icon.ResourceKeyProperty"/> property may contain unambiguously
        /// multiple keys defines as a stack panel containing multiple fonts.
        /// </summary>
        CompoundFontIcon
    }
}
