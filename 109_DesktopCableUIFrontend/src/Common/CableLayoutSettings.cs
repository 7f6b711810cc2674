using Desktop.Common.UI.Frontend.Converters;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BooleanToVisibilityConverter = Desktop.Common.UI.Converters.BooleanToVisibilityConverter;

namespace Desktop.Cable.UI.Frontend.Common
{
    /// <summary>
    /// Definition of layout settings.
    /// </summary>
    public static class CableLayoutSettings
    {
        /// <summary>
        /// Definition of width / height for layout.
        /// </summary>
        #region Geometry

        /// <summary>
        /// Height of the device grid.
        /// </summary>
        public static readonly double DeviceHeight = 100;

        /// <summary>
        /// Height of the connection grid.
        /// </summary>
        public static readonly double ConnectionHeight = 25;

        /// <summary>
        /// Size of the connector in cable configuration.
        /// </summary>
        public static readonly double ConnectorSize = 10;

        /// <summary>
        /// Half size of the connector in cable configuration.
        /// </summary>
        public static readonly double HalfConnectorSize = ConnectorSize / 2;

        /// <summary>
        /// Line width of the connection.
        /// </summary>
        public static readonly double ConnectionLineWidth = 2;

        /// <summary>
        /// Height of the machine encoder grid.
        /// </summary>
        public static readonly double MachineEncoderHeight = 30;

        /// <summary>
        /// Min length for a cable segment to show linking lines
        /// </summary>
        public static readonly double MinCableLineLength = 10;

        /// <summary>
        /// Line Thickness for all cable lines
        /// </summary>
        public static readonly double LineThickness = 2;

        /// <summary>
        /// Thickness for all lines, horizontal and vertical
        /// </summary>
        public static readonly Thickness CableThickness = new(LineThickness, LineThickness, LineThickness,
            LineThickness);

        /// <summary>
        /// Hover background for a cable connection. It has the same ARGB as DeviceBackgroundColor,
        /// but it is a separate field, so changing one does not change the other.
        /// </summary>
        public static readonly Color BgColor4HoveredCableConnection = Color.FromArgb(255, 0xdf, 0xe3, 0xee);
        /// <summary>
        /// Static readonly fields initialise in declaration order. This brush must stay below its
        /// colour, or it is built from a zero-initialised Color. Every user shares this one
        /// instance, so setting its Color would recolour them all.
        /// </summary>
        public static readonly SolidColorBrush BgBrush4HoveredCableConnection = new(BgColor4HoveredCableConnection);

        #endregion Geometry

        /// <summary>
        /// Definition of GridLength for layout.
        /// </summary>
        #region GridLengths

        /// <summary>
        /// Width of the column containing the device.
        /// </summary>
        public static readonly double DeviceWidth = 70;

        /// <summary>
        /// Width of the column containing the device.
        /// </summary>
        public static readonly GridLength DeviceColumnWidth = new(DeviceWidth);

        /// <summary>
        /// Width of the column containing the axis name.
        /// </summary>
        public static readonly GridLength AxisNameColumnWidth = new(150);

        /// <summary>
        /// Width of the column holding the connector.
        /// </summary>
        public static readonly GridLength ConnectorColWidth = new(ConnectorSize);

        /// <summary>
        /// Width for the half connector column.
        /// </summary>
        public static readonly GridLength HalfConnectorColWidth = new(HalfConnectorSize);

        /// <summary>
        /// Height of the forced ventilation text.
        /// </summary>
        public static readonly GridLength ForcedVentilationTextHeight = new(18);

        /// <summary>
        /// Height of the connection grid.
        /// </summary>
        public static readonly GridLength ConnectionRowHeight = new(ConnectionHeight);

        /// <summary>
        /// Width of a default cable segment inside the cabinet.
        /// </summary>
        public static readonly double DefaultCableSegmentWidth = 120;

        /// <summary>
        /// Width of an SmX device in cable configuration.
        /// </summary>
        public static readonly double SmxDeviceWidth = 60;

        /// <summary>
        /// Width of an button area.
        /// </summary>
        public static readonly double ButtonAreaWidth = 60;

        /// <summary>
        /// Width of a SmcDq cable part.
        /// </summary>
        public static readonly double SmcDqCablePartWidth = ButtonAreaWidth + DefaultCableSegmentWidth + ConnectorSize;

        /// <summary>
        /// Width of an SmcDq part.
        /// </summary>
        public static readonly double SmcDqPartWidth = SmxDeviceWidth + SmcDqCablePartWidth;

        /// <summary>
        /// Width of a basic drive cable (without Smc).
        /// </summary>
        public static readonly double BasicCableWithoutSmcWidth = DefaultCableSegmentWidth + SmxDeviceWidth +
                                                                  ButtonAreaWidth + DefaultCableSegmentWidth;

        /// <summary>
        /// Width of an SmeDq cable part.
        /// </summary>
        public static readonly double SmeDqCablePartWidth = ButtonAreaWidth + 3 * DefaultCableSegmentWidth +
                                                            3 * ConnectorSize + BasicCableWithoutSmcWidth +
                                                            ConnectorSize;

        /// <summary>
        /// Width of an SmeDq part.
        /// </summary>
        public static readonly double SmeDqPartWidth = SmxDeviceWidth + SmeDqCablePartWidth;

        /// <summary>
        /// Width of an SmeDq part.
        /// </summary>
        public static readonly GridLength SmeDqPartColWidth = new(SmeDqPartWidth);

        /// <summary>
        /// Width of an SmeDq cable part.
        /// </summary>
        public static readonly GridLength SmeDqCablePartColWidth = new(SmeDqCablePartWidth);

        /// <summary>
        /// Width of cable segment.
        /// </summary>
        public static readonly GridLength CableSegmentColWidth = new(DefaultCableSegmentWidth);

        /// <summary>
        /// Width of SmX Device.
        /// </summary>
        public static readonly GridLength SmxDeviceColWidth = new(SmxDeviceWidth);

        /// <summary>
        /// Width of SmcDq cable part.
        /// </summary>
        public static readonly GridLength SmcDqCablePartColWidth = new(SmcDqCablePartWidth);

        /// <summary>
        /// Width of a button area.
        /// </summary>
        public static readonly GridLength ButtonAreaColWidth = new(ButtonAreaWidth);

        /// <summary>
        /// Width of a default cabinet area.
        /// </summary>
        public static readonly double CabinetWidth = -HalfConnectorSize + DefaultCableSegmentWidth + SmcDqPartWidth +
                                                     DeviceWidth + HalfConnectorSize;

        /// <summary>
        /// Width of a default cabinet area.
        /// </summary>
        public static readonly GridLength CabinetAreaWidth = new(CabinetWidth);

        /// <summary>
        /// Fill of the cabinet area. CabinetWidth sizes that area as -5 + 120 + 250 + 70 + 5 = 440,
        /// where SmcDqPartWidth is 60 + (60 + 120 + 10) = 250 and the half-connector terms cancel.
        /// </summary>
        public static readonly Color BgColor4CabinetArea = Color.FromArgb(255, 0xef, 0xef, 0xef);
        /// <summary>
        /// BasicCableControl paints the cable length and text with this brush when IsInsideCabinet
        /// is set, so the labels match the cabinet fill. Like the hover brush, it must be declared
        /// after its colour.
        /// </summary>
        public static readonly SolidColorBrush BgBrush4CCabinetArea = new(BgColor4CabinetArea);

        #endregion GridLengths

        /// <summary>
        /// Definition of offsets / margins for layout.
        /// </summary>
        #region Offsets / Margins

        /// <summary>
        /// Offset used to place at least one mounting component outside the main part of the cabinet,
        /// between cabinet wall and cable segment
        /// </summary>
        public static readonly double MountingComponentOffset = ConnectorSize;

        #endregion Offsets / Margins

        /// <summary>
        /// Definition of colors.
        /// </summary>
        #region Colors

        /// <summary>
        /// Color of the device background.
        /// </summary>
        public static readonly Color DeviceBackgroundColor = Color.FromArgb(255, 0xdf, 0xe3, 0xee);

        /// <summary>
        /// Brush of the device background.
        /// </summary>
        public static readonly SolidColorBrush DeviceBackground = new(DeviceBackgroundColor);

        /// <summary>
        /// Color of the cable connection - DQ.
        /// </summary>
        public static readonly Color CableConnectionColorDq = Color.FromRgb(0x00, 0xd9, 0xff);

        /// <summary>
        /// Brush of the cable connection - DQ.
        /// </summary>
        public static readonly SolidColorBrush CableConnectionBrushDq = new(CableConnectionColorDq);

        /// <summary>
        /// Background color of the overview.
        /// </summary>
        public static readonly SolidColorBrush OverviewBackground = new(DeviceBackgroundColor);

        #endregion Colors

        /// <summary>
        /// Geometry settings.
        /// </summary>
        #region Geometry

        /// <summary>
        /// Width of the device image.
        /// </summary>
        public static readonly double DeviceImageWidth = 60.0;

        /// <summary>
        /// Height of the device image.
        /// </summary>
        public static readonly double DeviceImageHeight = 60.0;

        #endregion Geometry

        /// <summary>
        /// Const to avoid compile warning
        /// </summary>
        public static readonly bool True = true;

        /// <summary>
        /// Const to avoid compile warning
        /// </summary>
        public static readonly bool False = false;

        #region IValues Converter

        /// <summary>
        /// Converter for changing visibility of given boolean value
        /// </summary>
        public static readonly NegateBooleanToVisibilityConverter NegateBooleanToVisibilityConverter = new();

        /// <summary>
        /// Converter for changing visibility of given boolean value
        /// </summary>
        public static readonly BooleanToVisibilityConverter BooleanToVisibilityConverter = new();

        /// <summary>
        /// Converter for changing segmentation thickness by cable select.
        /// </summary>
        public static readonly IsCableSelectedToDoubleCollectionConverter IsCableSelectedToDoubleCollectionConverter =
            new();

        /// <summary>
        /// Converter for changing cable connection brush.
        /// </summary>
        public static readonly CableConnectionColorTypeToBrushConverter CableConnectionColorTypeToBrushConverter = new();

        #endregion IValues Converter

        #region Drag Chain

        /// <summary>
        /// Icon for drag chain
        /// </summary>
        public static readonly BitmapImage DragChain =
            new(new System.Uri(
                "pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Icons/DragChain.png"));

        /// <summary>
        /// Height of the drag chain
        /// </summary>
        public static readonly double DragChainHeight = 12;

        #endregion Drag Chain

        /// <summary>
        /// No margin for external
        /// </summary>
        public static readonly Thickness ExtNoMargin = new(0, 22, 0, 0);

        #region Segmentation

        /// <summary>
        /// GridLength(double) gives a fixed pixel width, so this column does not grow with longer
        /// names. It has the same 85 as EvaluationTypeColWidth, but the two are independent.
        /// </summary>
        public static readonly GridLength SegmentationNameColWidth = new(85);
        /// <summary>
        /// EvaluationDropDownButtonWidth copies this value. Because statics initialise in
        /// declaration order, this field must stay above that one, or the copy reads a
        /// zero-initialised GridLength.
        /// </summary>
        public static readonly GridLength SegmentationDropDownButtonWidth = new(30);

        #endregion Segmentation

        #region Evaluation

        /// <summary>
        /// Column width
        /// </summary>
        public static readonly GridLength BasicCableColWidth = new(80);

        /// <summary>
        /// Column width
        /// </summary>
        public static readonly GridLength EvaluationTypeColWidth = new(85);

        /// <summary>
        /// Column width
        /// </summary>
        public static readonly GridLength EvaluationDropDownButtonWidth = SegmentationDropDownButtonWidth;

        /// <summary>
        /// Default Cabinet width
        /// </summary>
        public static readonly double CabinetWidthWithoutCabinet = 0;

        /// <summary>
        /// Default Cabinet width without mounting components
        /// </summary>
        public static readonly double CabinetWidthWithOutMountingComponents = 120;

        /// <summary>
        /// Default Cabinet width with mounting components
        /// </summary>
        public static readonly double CabinetWidthWithMountingComponents = 150;

        /// <summary>
        /// left and top margins of the field cabinet text
        /// </summary>
        public static readonly double FieldCabinetTextMargin = 5;

        /// <summary>
        /// left and top margins of the field cabinet text
        /// </summary>
        public static readonly double FieldCabinetMarginTop = 3;

        /// <summary>
        /// Evaluation Cabinet width
        /// </summary>
        public static readonly double EvaluationCabinetWidth = 180;

        /// <summary>
        /// Evaluation width left/right of cabiente
        /// </summary>
        public static readonly double EvaluationWidthLeftRightOfCabinet = 15;

        /// <summary>
        /// Column width inside canbient
        /// </summary>
        public static readonly double EvaluationCabinetColWidth = EvaluationCabinetWidth - 4;

        /// <summary>
        /// Column width
        /// </summary>
        public static readonly GridLength EvaluationWithSmeCabinetColWidth =
            new(EvaluationCabinetColWidth - DeviceImageWidth);

        /// <summary>
        /// Column width
        /// </summary>
        public static readonly GridLength EvaluationWithSmcCabinetColWidth =
            new(EvaluationCabinetColWidth - EvaluationWidthLeftRightOfCabinet - DeviceImageWidth);

        /// <summary>
        /// Column width with at least 15 width left/right of cabinet
        /// </summary>
        public static readonly GridLength EvaluationWidthLeftRightOfCabinetColWidth =
            new(EvaluationWidthLeftRightOfCabinet);

        /// <summary>
        /// Margin for virtual evaluation
        /// </summary>
        public static readonly Thickness EvaluationCabinetTextMargin = new(FieldCabinetTextMargin, FieldCabinetMarginTop,
            0, 0);

        /// <summary>
        /// Margin for virtual evaluation atd field cabient
        /// </summary>
        public static readonly Thickness EvaluationFieldTextMargin = new(-EvaluationCabinetWidth,
            FieldCabinetMarginTop, EvaluationCabinetWidth + FieldCabinetTextMargin, 0);

        /// <summary>
        /// The order is left, top, right, bottom, so the picture is inset 2 on each side and 1
        /// above and below. Its cell loses 4 in width and 2 in height.
        /// </summary>
        public static readonly Thickness Margins4SegmentationPicture = new(2, 1, 2, 1);

        /// <summary>
        /// A segment of "HideCableSegment" denotes that only the left cable connector
        /// shall be shown instead.  If there is no left segment then show the left connector.
        /// If there is no left connector, then show the right connector.  (PROS-33259)
        /// </summary>
        public static readonly string HideCableSegment = "0";

        #endregion Evaluation
    }
}
