namespace Cyravex.Windows.Controls.Icons
{

    /// <summary>
    /// The value is the edge length in pixels, so Mini16 means 16 by 16; Original and Custom use 0
    /// and -1 and are not sizes, so check for them before any pixel use.
    /// </summary>
    public enum IconSizes
    {
        /// <summary>
        /// Original size of icons.
        /// </summary>
        Original = 0,

        /// <summary>
        /// Micro - 8x8
        /// </summary>
        Micro8 = 8,

        /// <summary>
        /// Tiny - 12x12
        /// </summary>
        Tiny12 = 12,

        /// <summary>
        /// Mini - 16x16
        /// </summary>
        Mini16 = 16,

        /// <summary>
        /// ToolBar - 24x24
        /// </summary>
        ToolBar24 = 24,

        /// <summary>
        /// Small - 32x32
        /// </summary>
        Small32 = 32,

        /// <summary>
        /// Middle - 48x48
        /// </summary>
        Middle48 = 48,

        /// <summary>
        /// Large - 64x64
        /// </summary>
        Large64 = 64,

        /// <summary>
        /// ExtraLarge - 256x256
        /// </summary>
        ExtraLarge256 = 256,

        /// <summary>
        /// Custom size.
        /// </summary>
        Custom = -1,

        // Members that 016 uses (another version of this enum); added after the existing ones.
        Normal
    }

}
