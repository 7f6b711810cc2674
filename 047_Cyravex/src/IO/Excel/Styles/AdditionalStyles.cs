namespace Cyravex.IO.Excel.Styles
{
    /// <summary>
    /// A named style added to a written workbook on top of the <see cref="StylesContainer"/> styles; each part
    /// left unset (null, empty) keeps the workbook's default.
    /// </summary>
    public abstract class AdditionalStyleBase
    {
        public string StyleName { get; set; }

        public string FontName { get; set; }

        public float? FontSize { get; set; }

        public bool? FontBold { get; set; }

        public bool? FontItalic { get; set; }

        /// <summary>
        /// gets whether any part of the font is set
        /// </summary>
        public bool IsFontChanged => !string.IsNullOrEmpty(FontName) || FontSize.HasValue || FontBold.HasValue || FontItalic.HasValue;

        /// <summary>
        /// gets or sets the text color as "#RRGGBB"
        /// </summary>
        public string ForegroundColorHex { get; set; }

        /// <summary>
        /// gets or sets the fill color as "#RRGGBB"
        /// </summary>
        public string BackgroundColorHex { get; set; }

        public bool? WordWrap { get; set; }
    }

    /// <summary>
    /// a style for single cells (see <see cref="CellStyleAssociation"/>)
    /// </summary>
    public class AdditionalCellStyle : AdditionalStyleBase
    {
        public AdditionalCellStyle()
        {
        }

        public AdditionalCellStyle(string styleName)
        {
            StyleName = styleName;
        }
    }

    /// <summary>
    /// a style for whole columns (see <see cref="ColumnStyleAssociation"/>), with an optional width in pixels
    /// </summary>
    public class AdditionalColumnStyle : AdditionalStyleBase
    {
        public AdditionalColumnStyle()
        {
        }

        public AdditionalColumnStyle(string styleName)
        {
            StyleName = styleName;
        }

        public double? ColumnWidth { get; set; }
    }

    /// <summary>
    /// gives the column of a sheet (empty sheet name: of every sheet) the named style
    /// </summary>
    public class ColumnStyleAssociation
    {
        public ColumnStyleAssociation()
        {
        }

        public ColumnStyleAssociation(int columnIndex, string styleName)
        {
            ColumnIndex = columnIndex;
            StyleName = styleName;
        }

        public string SheetName { get; set; } = string.Empty;

        public int ColumnIndex { get; set; }

        public string StyleName { get; set; }
    }

    /// <summary>
    /// gives the cell of a sheet (empty sheet name: of every sheet) the named style
    /// </summary>
    public class CellStyleAssociation
    {
        public CellStyleAssociation()
        {
        }

        public CellStyleAssociation(int columnIndex, int rowIndex, string styleName)
        {
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
            StyleName = styleName;
        }

        public string SheetName { get; set; } = string.Empty;

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public string StyleName { get; set; }
    }
}
