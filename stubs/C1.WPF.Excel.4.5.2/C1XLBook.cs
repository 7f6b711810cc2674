// Stand-in for ComponentOne's C1.WPF.Excel.C1XLBook, written from its callers: a workbook of sheets (a new book
// has one, "Sheet1") that loads and saves Office Open XML (.xlsx) through the served ClosedXML package, writing
// values, styles, hyperlinks, comments, column widths and sheet protection. The binary .xls format is not read.
using System.IO;
using ClosedXML.Excel;
using System.Windows.Media;

namespace C1.WPF.Excel
{
    public enum FileFormat
    {
        Default,
        Biff8,
        OpenXml
    }

    public class C1XLBook : IDisposable
    {
        public C1XLBook()
        {
            Sheets = new XLSheetCollection(this);
            Sheets.Add();
        }

        public XLSheetCollection Sheets { get; }

        public XLFont DefaultFont { get; set; } = new XLFont("Arial", 10);

        /// <summary>Kept for the callers; the book always works in memory.</summary>
        public bool UseTempStorage { get; set; }

        /// <summary>Twips (1/1440 inch) for a length in pixels at 96 dpi.</summary>
        public static int PixelsToTwips(double pixels) => (int)Math.Round(pixels * 15);

        private static double TwipsToPixels(double twips) => twips / 15;

        public void Load(string fileName)
        {
            using var stream = File.OpenRead(fileName);
            Load(stream, FileFormat.OpenXml, true);
        }

        public void Load(Stream stream, FileFormat format, bool fillSheets)
        {
            using var workbook = new XLWorkbook(stream);
            Sheets.Clear();
            foreach (var worksheet in workbook.Worksheets)
            {
                var sheet = Sheets.Add(worksheet.Name);
                var lastRow = worksheet.LastRowUsed()?.RowNumber() ?? 0;
                var lastColumn = worksheet.LastColumnUsed()?.ColumnNumber() ?? 0;
                if (!fillSheets || lastRow == 0)
                {
                    continue;
                }
                // Only cell values are read back here, as numbers, booleans, dates or text.
                // Styles, hyperlinks, comments, column widths, row heights and sheet protection in
                // the file never reach the sheet, while ComponentOne's Load reads them as well.
                for (var row = 1; row <= lastRow; row++)
                {
                    for (var column = 1; column <= lastColumn; column++)
                    {
                        var value = worksheet.Cell(row, column).Value;
                        sheet[row - 1, column - 1].Value = value.IsBlank ? null
                            : value.IsNumber ? value.GetNumber()
                            : value.IsBoolean ? value.GetBoolean()
                            : value.IsDateTime ? value.GetDateTime()
                            : value.ToString();
                    }
                }
            }
            if (Sheets.Count == 0)
            {
                Sheets.Add();
            }
        }

        public void Save(string path)
        {
            using var stream = File.Create(path);
            Save(stream, FileFormat.OpenXml);
        }

        /// <summary>
        /// The format argument is ignored and an .xlsx package is always written, whereas
        /// ComponentOne's book writes the binary .xls format when given Biff8.
        /// </summary>
        public void Save(Stream stream, FileFormat format)
        {
            using var workbook = new XLWorkbook();
            foreach (var sheet in Sheets)
            {
                var worksheet = workbook.Worksheets.Add(sheet.Name);
                for (var column = 0; column < sheet.Columns.Count; column++)
                {
                    if (sheet.Columns[column].Width >= 0)
                    {
                        // Column widths in Excel are counted in characters of about 7 pixels.
                        worksheet.Column(column + 1).Width = TwipsToPixels(sheet.Columns[column].Width) / 7.0;
                    }
                }
                // Row heights and row styles are never written here, unlike in ComponentOne's
                // Save.
                foreach (var ((rowIndex, columnIndex), cell) in sheet.Cells)
                {
                    var target = worksheet.Cell(rowIndex + 1, columnIndex + 1);
                    target.Value = XLCellValue.FromObject(cell.Value);
                    Apply(cell.Style ?? sheet.Columns[columnIndex].Style, target.Style);
                    if (!string.IsNullOrEmpty(cell.Hyperlink))
                    {
                        target.SetHyperlink(new XLHyperlink(cell.Hyperlink));
                    }
                }
                foreach (var comment in sheet.Comments)
                {
                    var target = worksheet.Cell(comment.RowIndex + 1, comment.ColumnIndex + 1).CreateComment();
                    target.Author = comment.Author;
                    target.AddText(comment.Text);
                }
                if (sheet.Locked)
                {
                    worksheet.Protect();
                }
            }
            workbook.SaveAs(stream);
        }

        public void Dispose()
        {
            Sheets.Clear();
        }

        private void Apply(XLStyle style, IXLStyle target)
        {
            if (style == null)
            {
                return;
            }
            var font = style.Font ?? DefaultFont;
            target.Font.FontName = font.FontName;
            target.Font.FontSize = font.FontSize;
            target.Font.Bold = font.Bold;
            target.Font.Italic = font.Italic;
            target.Font.Strikethrough = font.Strikeout;
            target.Font.Underline = font.Underline switch
            {
                XLUnderlineStyle.Single => XLFontUnderlineValues.Single,
                XLUnderlineStyle.Double => XLFontUnderlineValues.Double,
                XLUnderlineStyle.SingleAccounting => XLFontUnderlineValues.SingleAccounting,
                XLUnderlineStyle.DoubleAccounting => XLFontUnderlineValues.DoubleAccounting,
                _ => XLFontUnderlineValues.None
            };
            var foreColor = style.ForeColor.A != 0 ? style.ForeColor : font.ForeColor;
            target.Font.FontColor = ToXl(foreColor);
            if (style.BackColor.A != 0)
            {
                target.Fill.BackgroundColor = ToXl(style.BackColor);
            }
            target.Border.TopBorder = ToXl(style.BorderTop);
            target.Border.BottomBorder = ToXl(style.BorderBottom);
            target.Border.LeftBorder = ToXl(style.BorderLeft);
            target.Border.RightBorder = ToXl(style.BorderRight);
            target.Border.TopBorderColor = ToXl(style.BorderColorTop);
            target.Border.BottomBorderColor = ToXl(style.BorderColorBottom);
            target.Border.LeftBorderColor = ToXl(style.BorderColorLeft);
            target.Border.RightBorderColor = ToXl(style.BorderColorRight);
            target.Alignment.WrapText = style.WordWrap;
            if (!string.IsNullOrEmpty(style.Format))
            {
                target.NumberFormat.Format = style.Format;
            }
        }

        private static XLColor ToXl(Color color) => XLColor.FromArgb(color.A, color.R, color.G, color.B);

        private static XLBorderStyleValues ToXl(XLLineStyleEnum line) => line switch
        {
            XLLineStyleEnum.Thin => XLBorderStyleValues.Thin,
            XLLineStyleEnum.Medium => XLBorderStyleValues.Medium,
            XLLineStyleEnum.Dashed => XLBorderStyleValues.Dashed,
            XLLineStyleEnum.Dotted => XLBorderStyleValues.Dotted,
            XLLineStyleEnum.Thick => XLBorderStyleValues.Thick,
            XLLineStyleEnum.Double => XLBorderStyleValues.Double,
            XLLineStyleEnum.Hair => XLBorderStyleValues.Hair,
            _ => XLBorderStyleValues.None
        };
    }
}
