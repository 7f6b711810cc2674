/*
 * Turns style settings of hex color strings, thickness values and font fields into ComponentOne
 * XLStyle objects for header and content cells, and sizes sheet columns to fit their text. The
 * private extension converters (color, font, line style) feed the public style builders, and each
 * builder starts from an empty XLStyle of the sheet's book when no matching style is configured.
 * AutoSizeColumns measures each cell's current value and style with GDI+, so it only gives useful
 * widths after cells have been filled and styled.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Media;
using C1.WPF.Excel;
using Cyravex.IO.Excel;
using Cyravex.IO.Excel.Styles;
using Color = System.Windows.Media.Color;
using XLFont = C1.WPF.Excel.XLFont;

namespace Cyravex.Windows.Extensions.ComponentOne.Excel;

internal static class ExcelStylingHelper
{
    /// <summary>
    /// Appended to each measured text so the computed width leaves a small gap after the content.
    /// </summary>
    private const string RightCellMargin = " ";

    /// <summary>
    /// Accepts anything the WPF BrushConverter turns into a solid brush, such as a hex code; an
    /// empty or null input throws before conversion is tried.
    /// </summary>
    private static Color AsMediaColor(this string hexValue)
    {
        if (string.IsNullOrEmpty(hexValue))
        {
            throw new ArgumentNullException(nameof(hexValue));
        }

        // Every conversion failure leaves as an Exception whose message repeats the input and
        // whose inner exception holds the cause.
        try
        {
            var colorBrush = new BrushConverter().ConvertFromString(hexValue) as SolidColorBrush;
            if (colorBrush is null)
            {
                throw new Exception($"hex value '{hexValue}' could not convert to '{nameof(Color)}'");
            }

            return colorBrush.Color;
        }
        catch (Exception exc)
        {
            throw new Exception($"hex value '{hexValue}' could not convert to '{nameof(Color)}'. Look at inner " +
                                $"exception: {exc}", exc);
        }
    }

    /// <summary>
    /// Builds the font from the style's family, size, bold and italic flags and its Foreground
    /// color string.
    /// </summary>
    private static XLFont AsXlFont(this Cyravex.IO.Excel.Styles.Style style)
    {
        ArgumentNullException.ThrowIfNull(style);

        if (string.IsNullOrEmpty(style.FontFamily))
        {
            throw new ArgumentException("The given style has no informations about the font family.");
        }

        // Only positive sizes pass; for example 0 or -2 throws, while 0.5 is accepted and cast to
        // float.
        if (0 >= style.FontSize)
        {
            throw new ArgumentException("The given style has a font size which is less than or equal 0.");
        }
                
        // The foreground must also be a convertible color string, otherwise AsMediaColor throws
        // here.
        return new XLFont(style.FontFamily, (float)style.FontSize, style.FontBold, style.FontItalic, AsMediaColor(style.Foreground));
    }

    /// <summary>
    /// Maps each of the four thickness values to the line style of the same name; any other value
    /// throws.
    /// </summary>
    private static XLLineStyleEnum AsXlLineStyleEnum(this ThicknessTypes thickness)
    {
            
        switch (thickness) {
            case ThicknessTypes.None:
                return XLLineStyleEnum.None;
            case ThicknessTypes.Thin:
                return XLLineStyleEnum.Thin;
            case ThicknessTypes.Medium:
                return XLLineStyleEnum.Medium;
            case ThicknessTypes.Thick:
                return XLLineStyleEnum.Thick;
            default:
                throw new ArgumentOutOfRangeException(nameof(thickness), thickness, null);
        }
    }

    /// <summary>
    /// Sets the width of each column, which is necessary to fit the content of its cells.
    /// </summary>
    public static void AutoSizeColumns(this XLSheet sheet)
    {
        // A Graphics object for the zero window handle is used only to measure text and is
        // disposed when the method ends.
        using var graphics = Graphics.FromHwnd(IntPtr.Zero);

        for (var c = 0; c < sheet.Columns.Count; c++)
        {
            // Stays -1 while no cell in the column has a value, which later leaves that column's
            // width unchanged.
            var wdith = -1;
            for (var r = 0; r < sheet.Rows.Count; r++)
            {
                var cell = sheet[r, c];
                var val = cell.Value;

                if (val is null) continue;

                // Turn val into text
                var cellText = val.ToString();
                var cellStyle = cell.Style;

                // Formatted values are measured as they would be displayed: the Excel format is
                // converted to a .NET format string and applied with the current culture.
                if (cellStyle != null && cellStyle.Format.Length > 0 && val is IFormattable formattable)
                {
                    // val is not text, proceed with formatting
                    var format = XLStyle.FormatXLToDotNet(cellStyle.Format);
                    cellText = formattable.ToString(format, CultureInfo.CurrentCulture);
                }

                // Figure out what font to use
                var font = sheet.Book.DefaultFont;

                // Hyperlinks have their own style by default, so we did not check for sheet.hasHyperlink(r, c)
                if (cellStyle?.Font != null) // Will be null for hyperlink that are rendered automatically.
                {
                    font = cellStyle.Font;
                }

                // MeasureString returns fractional pixels and Size.Ceiling rounds both sides up,
                // so a measure of 41.2 by 15.3 gives a width of 42.
                var textSize = Size.Ceiling(graphics.MeasureString(cellText + RightCellMargin, ConvertTo(font)));
                // Update measurement
                if (wdith < textSize.Width)
                {
                    wdith = textSize.Width;
                }
            }

            // Only columns with at least one non-null value get a new width, converted from pixels
            // to twips.
            if (-1 < wdith)
            {
                sheet.Columns[c].Width = C1XLBook.PixelsToTwips(wdith);
            }
        }
    }
        
    /// <summary>
    /// Translates an XLFont into a System.Drawing font for measuring; starting from
    /// default(FontStyle) means no flags set, and each bold, italic, strikeout or any underline
    /// adds one flag.
    /// </summary>
    private static Font ConvertTo(XLFont font)
    {
        var style = default(FontStyle);
        if (font.Bold) style |= FontStyle.Bold;
        if (font.Italic) style |= FontStyle.Italic;
        if (font.Strikeout) style |= FontStyle.Strikeout;
        if (font.Underline != XLUnderlineStyle.None) style |= FontStyle.Underline;

        return new Font(font.FontName, font.FontSize, style);
    }

    /// <summary>
    /// Copies the background, borders and word wrap of the base style and replaces the font with
    /// one of the same name, size, bold and italic, but single underline and a fixed color.
    /// </summary>
    internal static XLStyle GetHyperlinkFont(XLSheet sheet, WriteExcelSettings settings, XLStyle baseStyle)
    {
        var font = baseStyle.Font;
        return new XLStyle(sheet.Book)
        {
            BackColor = baseStyle.BackColor,
            BorderColorBottom = baseStyle.BorderColorBottom,
            BorderColorLeft = baseStyle.BorderColorLeft,
            BorderColorRight = baseStyle.BorderColorRight,
            BorderColorTop = baseStyle.BorderColorTop,
            BorderBottom = baseStyle.BorderBottom,
            BorderLeft = baseStyle.BorderLeft,
            BorderRight = baseStyle.BorderRight,
            BorderTop = baseStyle.BorderTop,
            Font = new XLFont(font.FontName, font.FontSize, font.Bold, font.Italic, false, XLFontScript.Normal,
                XLUnderlineStyle.Single, AsMediaColor("#233fc7")),
            WordWrap = baseStyle.WordWrap
        };
    }

    public static XLStyle GetStylingForContent(XLSheet sheet, WriteExcelSettings settings, bool useAlternativ)
    {
        ArgumentNullException.ThrowIfNull(sheet);
        ArgumentNullException.ThrowIfNull(settings);

        // Without a configured cell style the result is a plain style of the book, so callers
        // always receive a non-null style.
        if (null == settings.StylesContainer?.CellStyle)
        {
            return new XLStyle(sheet.Book);
        }

        var style = settings.StylesContainer.CellStyle;
        // The flag picks between the two configured backgrounds; both must be convertible color
        // strings, as must all four border colors.
        var backgroundColor = useAlternativ
            ? AsMediaColor(style.AlternativeBackground)
            : AsMediaColor(style.Background);
        
        return new XLStyle(sheet.Book)
        {
            BackColor = backgroundColor,
            BorderColorBottom = AsMediaColor(style.BorderBrushBottom),
            BorderColorLeft = AsMediaColor(style.BorderBrushLeft),
            BorderColorRight = AsMediaColor(style.BorderBrushRight),
            BorderColorTop = AsMediaColor(style.BorderBrushTop),
            BorderBottom = AsXlLineStyleEnum(style.BorderThicknessBottom),
            BorderLeft = AsXlLineStyleEnum(style.BorderThicknessLeft),
            BorderRight = AsXlLineStyleEnum(style.BorderThicknessRight),
            BorderTop = AsXlLineStyleEnum(style.BorderThicknessTop),
            Font = style.AsXlFont(),
            WordWrap = style.WordWrap
        };
    }

    /// <summary>
    /// Creates a new style for the header like given in the <see cref="WriteExcelSettings"/>.
    /// The values of the <paramref name="sheet"/> and the <paramref name="settings"/> should be the same,
    /// before calling, to avoid unsupported settings (like backgroundColor).
    /// </summary>
    public static XLStyle GetStylingForHeader(XLSheet sheet, WriteExcelSettings settings)
    {
        ArgumentNullException.ThrowIfNull(sheet);
        ArgumentNullException.ThrowIfNull(settings);

        // Same fallback as for content: a missing header style yields an empty style of the book.
        if (null == settings.StylesContainer?.HeaderStyle)
        {
            return new XLStyle(sheet.Book);
        }

        var style = settings.StylesContainer.HeaderStyle;
                
        return new XLStyle(sheet.Book)
        {
            BackColor = AsMediaColor(style.Background),
            BorderColorBottom = AsMediaColor(style.BorderBrushBottom),
            BorderColorLeft = AsMediaColor(style.BorderBrushLeft),
            BorderColorRight = AsMediaColor(style.BorderBrushRight),
            BorderColorTop = AsMediaColor(style.BorderBrushTop),
            BorderBottom = AsXlLineStyleEnum(style.BorderThicknessBottom),
            BorderLeft = AsXlLineStyleEnum(style.BorderThicknessLeft),
            BorderRight = AsXlLineStyleEnum(style.BorderThicknessRight),
            BorderTop = AsXlLineStyleEnum(style.BorderThicknessTop),
            Font = style.AsXlFont(),
            WordWrap = style.WordWrap
        };
    }
}
