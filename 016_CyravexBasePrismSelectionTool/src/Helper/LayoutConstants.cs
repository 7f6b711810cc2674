/*
 * Fixed layout sizes for drawing devices, networks and interfaces on a canvas, grouped by element
 * in nested structs.
 */
namespace Cyravex.Base.Prism.SelectionTool.Helper
{
    public struct LayoutConstants
    {
        /// <summary>
        /// This is the only int here; multiplied by an int character count it gives an int width,
        /// for example 12 letters times 6 is 72.
        /// </summary>
        public const int TextLetterWidth = 6;

        public struct Canvas
        {
            public const double StartX = 10;
            public const double StartY = 10;
            /// <summary>
            /// With StartX at 10, the span up to MaxX is 990.
            /// </summary>
            public const double MaxX = 1000;
            public const double SubGroupLeftMargin = 60;
        }

        public struct Device
        {
            public const double XDistance = 20;
            public const double YDistance = 60;
            public const double DeviceHeight = 100;
            public const double MinGraphicWidth = 60;

            public struct Margin
            {
                public const double Bottom = 5;
                public const double Left = 20;
                public const double Right = 20;
                public const double Top = 35;
                /// <summary>
                /// Added to Top, this gives 35 + 29.5 = 64.5.
                /// </summary>
                public const double TopExtraForLogicalNetworkView = 29.5;
                public const double Height = 40;
                public const double Width = 40;
            }
        }

        public struct Network
        {
            public const double Distance = 20;
        }

        public struct NetworkInterface
        {
            public const double DefaultHeight = 16;
            public const double DefaultWidth = 16;

            /// <summary>
            /// The redundancy sizes of 6 are smaller than the default sizes of 16.
            /// </summary>
            public const double DefaultHeightRedundancy = 6;
            public const double DefaultWidthRedundancy = 6;
        }
    }
}
