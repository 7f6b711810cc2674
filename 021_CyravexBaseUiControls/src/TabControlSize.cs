namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the visual content filling of the <see cref="TabControl"/>.
    /// </summary>
    public enum TabControlSize
    {
        /// <summary>
        /// The height of the control will be filled with a padding of <code>TabStyleLargeIndent</code>,
        /// and the text has a style of <code>TextBlockLargeStyle</code> applied.
        /// </summary>
        Normal,

        /// <summary>
        /// The height of the control will be filled with a padding of <code>TabStyleSmallIndent</code>.
        /// </summary>
        Compact
    }
}
