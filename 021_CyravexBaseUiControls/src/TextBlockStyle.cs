namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the style of a <see cref="TextBlock"/>. This type uses a <see cref="TypeConverter"/> to be
    /// assigned within the <see cref="Resources"/> to catch the <see cref="TextBlock.StyleProperty"/> on the
    /// resource-dictionary.
    /// </summary>
    public enum TextBlockStyle
    {
        /// <summary>
        /// The text block will have the size and color of <code>TextBlockNormalFontSize</code> and
        /// <code>TextBlockNormalFontColor</code>.
        /// </summary>
        Normal,

        /// <summary>
        /// The text block will have the size and color of <code>TextBlockHeaderFontSize</code> and
        /// <code>TextBlockHeaderFontColor</code>.
        /// </summary>
        Header,

        /// <summary>
        /// The text block will have the size and color of <code>TextBlockSubHeaderFontSize</code> and
        /// <code>TextBlockSubHeaderFontColor</code>.
        /// </summary>
        SubHeader,

        /// <summary>
        /// The text block will have the size and color of <code>TextBlockSubSubHeaderFontSize</code> and
        /// <code>TextBlockSubSubHeaderFontColor</code>.
        /// </summary>
        SubSubHeader,

        /// <summary>
        /// The text block will have the size and color of <code>TextBlockSubSubSubHeaderFontSize</code> and
        /// <code>TextBlockSubSubSubHeaderFontColor</code>.
        /// </summary>
        SubSubSubHeader,

        /// <summary>
        /// The text block will have the size and color of <code>TextBlockInfoDescriptionFontSize</code> and
        /// <code>TextBlockInfoDescriptionFontColor</code>.
        /// </summary>
        InfoDescription
    }
}
