/*
 * Shared values for the wiring editor: integer counts and distances, line thicknesses, and the
 * brushes and cursors used for diagnostics, interactive wiring and connection selection. Every
 * member is a compile-time constant or a static readonly field, so all users read the same value
 * or instance.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace Desktop.DQ.UI.WiringEditor
{
    /// <summary>
    /// The constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The const values are copied into each assembly that uses them at build time, so changing
        /// one requires rebuilding those callers. The static readonly brushes and cursors below are
        /// read at run time instead.
        /// </summary>
        public const int DefaultBaseLineCount = 5;
        public const int BaseLineDistance = 15;
        public const int ElementLineCount = 8;
        public const int ElementLineDistance = 4;
        public const int InLineTolerance = 10;

        public const double DefaultLineThickness = 2;
        public const double ToleranceLineThickness = 6;

        public static readonly Brush DiagnosticLineColor = Brushes.Yellow;
        public static readonly Brush InteractiveWiringIndicatorLineColor = Brushes.Black;
        public static readonly Brush InterctiveWiringSelectablePortColor = Brushes.DarkGray;
        public static readonly Brush InterctiveWiringSelectedPortColor = Brushes.DarkGray;
        /// <summary>
        /// A custom opaque color (alpha 255) built from the RGB components 144, 154 and 173. Unlike
        /// the stock Brushes members, it is created here.
        /// </summary>
        public static readonly SolidColorBrush PredefinedColor = new SolidColorBrush(Color.FromArgb(255, 144, 154, 173));

        public static readonly Cursor DefaultCursor = Cursors.Arrow;
        public static readonly Cursor ConnectionSelectableCursor = Cursors.Hand;
        public static readonly Cursor InteractiveWiringSelectablePortCursor = Cursors.Hand;
        public static readonly Cursor InteractiveWiringForbiddenPortCursor = Cursors.No;
    }
}
