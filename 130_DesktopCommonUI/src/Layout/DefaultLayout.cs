/*
 * Collects shared WPF sizes and colours: font sizes, padding and margin widths, Thickness presets
 * built from those widths, and a few brushes. All are static, so XAML can reach them through
 * x:Static and code can read them directly. The Thickness fields are computed from the double
 * fields above them while the type initializes, so changing a base width such as DefaultMarginSize
 * moves every preset built from it.
 */
using System.Windows;
using System.Windows.Media;

namespace Desktop.Common.UI.Layout;

public static class DefaultLayout
{
    public static readonly double FontSizeTiny = 10;
    public static readonly double FontSizeSmall = 12;
    public static readonly double FontSizeMedium = 14;
    public static readonly double FontSizeLarge = 18;
    /// <summary>
    /// This property is expression-bodied, so it returns FontSizeLarge, 18, on each read;
    /// ExpanderMinHeight below likewise returns 10.
    /// </summary>
    public static double ExpanderFontSizeHeader => FontSizeLarge;
    public static double ExpanderMinHeight => 10;

    /// <example>
    ///     <Border BorderThickness="1" BorderBrush="Black" CornerRadius="5,5,5,5" Padding="{StaticResource
    ///     {x:Static desktopCommonUI:DefaultLayout.DefaultPadding}}" Margin="0,3,10,3">
    ///     </Border>
    /// </example>
    public static readonly double DefaultPaddingSize = 2;

    /// <summary>
    /// This field has to stay below DefaultPaddingSize. Static fields initialize top to bottom, and
    /// a field read before its own initializer has run still holds 0, which would yield a Thickness
    /// of 0 on every side.
    /// </summary>
    public static readonly Thickness DefaultPadding =
        new(DefaultPaddingSize, DefaultPaddingSize, DefaultPaddingSize, DefaultPaddingSize);

    public static readonly double DefaultMarginSize = 5;
    public static readonly double MarginSizeMedium = 10;
    public static readonly double MarginSizeLarge = 20;
    public static readonly double MarginSizeExtraLarge = 40;

    /// <summary>
    /// The value is negative, so a Thickness built from it shifts the element 2 units to the left
    /// of its layout slot.
    /// </summary>
    public static readonly double LeftMargin4TranslatedTextControl = -2;

    /// <summary>
    /// Thickness takes left, top, right, bottom; here all four sides get DefaultMarginSize, which
    /// is 5.
    /// </summary>
    public static readonly Thickness DefaultMarginLeftTopRightBottom = new(DefaultMarginSize, DefaultMarginSize,
        DefaultMarginSize, DefaultMarginSize);

    public static readonly Thickness DefaultNegativeLeftMargin4TranslatedTextControl = new(
        LeftMargin4TranslatedTextControl, 0, 0, 0);

    /// <summary>
    /// Combines the -2 left shift with a top margin of 5; the two variants below use 10 and 20
    /// instead.
    /// </summary>
    public static readonly Thickness DefaultNegativeLeftMargin4TranslatedTextControlPlusTop =
        new(LeftMargin4TranslatedTextControl, DefaultMarginSize, 0, 0);

    public static readonly Thickness DefaultNegativeLeftMargin4TranslatedTextControlPlusMediumTop =
        new(LeftMargin4TranslatedTextControl, MarginSizeMedium, 0, 0);

    public static readonly Thickness DefaultNegativeLeftMargin4TranslatedTextControlPlusLargeTop = new(
        LeftMargin4TranslatedTextControl, MarginSizeLarge, 0, 0);

    public static readonly Thickness DefaultMarginLeft = new(DefaultMarginSize, 0, 0, 0);
    /// <summary>
    /// Left is 3, while top, right and bottom are -5, so the element reaches 5 units past its slot
    /// on those three sides.
    /// </summary>
    public static readonly Thickness DefaultMarginTopForListBoxBelowListBoxItem = new(3, -5, -5, -5);
    public static readonly Thickness DefaultMarginTop = new(0, DefaultMarginSize, 0, 0);
    public static readonly Thickness MarginTopMedium = new(0, MarginSizeMedium, 0, 0);
    public static readonly Thickness MarginTopLarge = new(0, MarginSizeLarge, 0, 0);
    public static readonly Thickness MarginLeftLarge = new(MarginSizeLarge, 0, 0, 0);
    public static readonly Thickness DefaultMarginRight = new(0, 0, DefaultMarginSize, 0);
    public static readonly Thickness DefaultMarginBottom = new(0, 0, 0, DefaultMarginSize);
    public static readonly Thickness DefaultMarginLeftTop = new(DefaultMarginSize, DefaultMarginSize, 0, 0);

    public static readonly Thickness DefaultMarginLeftTopRight = new(DefaultMarginSize, DefaultMarginSize,
        DefaultMarginSize, 0);

    /// <summary>
    /// With DefaultMarginSize at 5, this is (5, 5, 0, 5): every side except the right.
    /// </summary>
    public static readonly Thickness DefaultMarginLeftTopBottom = new(DefaultMarginSize, DefaultMarginSize, 0,
        DefaultMarginSize);

    public static readonly Thickness DefaultMarginRightBottom = new(0, 0, DefaultMarginSize, DefaultMarginSize);

    public static readonly Thickness DefaultMarginTopRight = new(0, DefaultMarginSize, DefaultMarginSize, 0);
    public static readonly Thickness DefaultMarginLeftRight = new(DefaultMarginSize, 0, DefaultMarginSize, 0);
    public static readonly Thickness DefaultMarginTopBottom = new(0, DefaultMarginSize, 0, DefaultMarginSize);

    public static readonly Thickness DefaultExpanderMargin = new(0, MarginSizeLarge, 0, 0);
    public static readonly Thickness DefaultExpanderContentMargin = new(MarginSizeMedium, 0, 0, 0);
    /// <summary>
    /// Pairs a left of MarginSizeLarge, which is 20, with a right of -3 and a bottom of 1.
    /// </summary>
    public static readonly Thickness DefaultImproveViewSpaceButtonMargin = new(MarginSizeLarge, 0, -3, 1);

    /// <summary>
    /// Each brush is one instance shared by every element that uses it, so setting its Color would
    /// change all of them at once.
    /// </summary>
    public static readonly SolidColorBrush DefaultBorderBrush = new(Colors.Black);
    public static readonly SolidColorBrush DefaultSelectedBackground = new(Colors.WhiteSmoke);
    /// <summary>
    /// Alpha 0xFF makes this colour fully opaque.
    /// </summary>
    public static readonly SolidColorBrush BorderBrushForEmptyMandatoryField = new(Color.FromArgb(0xFF, 0xFA, 0xA5, 0x0A));
    public static readonly SolidColorBrush BorderBrushForNotEmptyMandatoryField = new(Colors.DarkGray);

    public static readonly double IconForButtonSize = 24;
}
