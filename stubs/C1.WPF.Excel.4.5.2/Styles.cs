// Stand-in for ComponentOne's C1.WPF.Excel style types (XLStyle, XLFont and their enums), written from their
// callers: plain value holders that C1XLBook writes into the saved workbook.
using System.Windows.Media;

namespace C1.WPF.Excel
{
    public enum XLLineStyleEnum
    {
        None,
        Thin,
        Medium,
        Dashed,
        Dotted,
        Thick,
        Double,
        Hair
    }

    public enum XLUnderlineStyle
    {
        None,
        Single,
        Double,
        SingleAccounting,
        DoubleAccounting
    }

    public enum XLFontScript
    {
        Normal,
        Superscript,
        Subscript
    }

    public class XLFont
    {
        public XLFont(string fontName, float fontSize)
            : this(fontName, fontSize, false, false)
        {
        }

        public XLFont(string fontName, float fontSize, bool bold, bool italic)
            : this(fontName, fontSize, bold, italic, Colors.Black)
        {
        }

        public XLFont(string fontName, float fontSize, bool bold, bool italic, Color foreColor)
            : this(fontName, fontSize, bold, italic, false, XLFontScript.Normal, XLUnderlineStyle.None, foreColor)
        {
        }

        public XLFont(string fontName, float fontSize, bool bold, bool italic, bool strikeout, XLFontScript script, XLUnderlineStyle underline, Color foreColor)
        {
            FontName = fontName;
            FontSize = fontSize;
            Bold = bold;
            Italic = italic;
            Strikeout = strikeout;
            Script = script;
            Underline = underline;
            ForeColor = foreColor;
        }

        public string FontName { get; }

        public float FontSize { get; }

        public bool Bold { get; }

        public bool Italic { get; }

        public bool Strikeout { get; }

        public XLFontScript Script { get; }

        public XLUnderlineStyle Underline { get; }

        public Color ForeColor { get; }
    }

    public class XLStyle
    {
        public XLStyle(C1XLBook book)
        {
            Book = book;
        }

        public C1XLBook Book { get; }

        public XLFont Font { get; set; }

        public Color ForeColor { get; set; } = Colors.Transparent;

        public Color BackColor { get; set; } = Colors.Transparent;

        public XLLineStyleEnum BorderTop { get; set; }

        public XLLineStyleEnum BorderBottom { get; set; }

        public XLLineStyleEnum BorderLeft { get; set; }

        public XLLineStyleEnum BorderRight { get; set; }

        public Color BorderColorTop { get; set; } = Colors.Black;

        public Color BorderColorBottom { get; set; } = Colors.Black;

        public Color BorderColorLeft { get; set; } = Colors.Black;

        public Color BorderColorRight { get; set; } = Colors.Black;

        public bool WordWrap { get; set; }

        /// <summary>Excel number format ("" for General).</summary>
        public string Format { get; set; } = string.Empty;

        public XLStyle Clone() => (XLStyle)MemberwiseClone();

        /// <summary>The .NET format string for an Excel number format.</summary>
        public static string FormatXLToDotNet(string xlFormat)
        {
            if (string.IsNullOrEmpty(xlFormat) || xlFormat.Equals("General", StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
            // Excel escapes single characters with '\' and quotes literal text, as .NET custom formats do; the
            // locale/colour sections ([$-407], [Red]) have no .NET counterpart.
            return System.Text.RegularExpressions.Regex.Replace(xlFormat, @"\[[^\]]*\]", string.Empty);
        }
    }
}
