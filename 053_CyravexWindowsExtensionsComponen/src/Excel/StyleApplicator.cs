/*
 * Builds named XLStyle objects from the additional cell and column style definitions in the
 * settings and assigns them to the columns and cells the associations point at. ApplyStyles first
 * fills the name-to-style dictionary and then overwrites column and cell styles, and the overwrite
 * steps read that dictionary, so this order is required. Associations match a sheet when their
 * sheet name equals the sheet's name or is empty, and column styles are assigned before cell
 * styles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using C1.WPF.Excel;
using Cyravex.IO.Excel;
using Cyravex.IO.Excel.Styles;

namespace Cyravex.Windows.Extensions.ComponentOne.Excel;

public class StyleApplicator
{
    /// <summary>
    /// Maps each style name to the XLStyle created for it; it is replaced with a new dictionary on
    /// every ApplyStyles call.
    /// </summary>
    public Dictionary<string, XLStyle> _styles;

    public void ApplyStyles(WriteExcelSettings excelSettings, XLSheet sheet)
    {
        AddStylesToBook(excelSettings, sheet.Book);
        OverWriteStylesOnSheet(excelSettings, sheet);
    }

    private void AddStylesToBook(WriteExcelSettings excelSettings, C1.WPF.Excel.C1XLBook book)
    {
        // Cell and column styles share one dictionary, so Dictionary.Add throws for any name used
        // twice across both lists.
        _styles = new Dictionary<string, XLStyle>();
            
        foreach (var cellStyle in excelSettings.AdditionalCellStyles)
        {
            _styles.Add(cellStyle.StyleName, CreateBookStyle(book, cellStyle));
        }

        foreach (var columnStyle in excelSettings.AdditionalColumnStyles)
        {
            _styles.Add(columnStyle.StyleName, CreateBookStyle(book, columnStyle));
        }
    }

    private void OverWriteStylesOnSheet(WriteExcelSettings excelSettings, XLSheet sheet)
    {
        // Associations whose column index is at or past the column count are skipped before any
        // lookup.
        foreach (var columnStyleAssociation in excelSettings.ColumnStyleAssociations)
        {
            if (columnStyleAssociation.ColumnIndex >= sheet.Columns.Count)
            {
                continue;
            }
            OverWriteStyle(excelSettings, sheet, columnStyleAssociation.ColumnIndex);
        }
        
        // A cell association is skipped when either its row or its column lies outside the sheet's
        // current size.
        foreach (var cellStyleAssociation in excelSettings.CellStyleAssociations)
        {
            if (cellStyleAssociation.ColumnIndex >= sheet.Columns.Count || 
                cellStyleAssociation.RowIndex >= sheet.Rows.Count)
            {
                continue;
            }
            
            OverWriteStyle(excelSettings, sheet, cellStyleAssociation.RowIndex, cellStyleAssociation.ColumnIndex);
        }
    }

    private void OverWriteStyle(WriteExcelSettings excelSettings, XLSheet sheet, int rowIndex, int colIndex)
    {
        var cell = sheet.GetCell(rowIndex, colIndex);
        var sheetName = sheet.Name;

        // Only the first association for this sheet and position is used; for example, if an entry
        // with an empty sheet name comes before one naming this sheet for the same cell, the
        // empty-name entry wins.
        var cellStyleAssociation = excelSettings.CellStyleAssociations
                                                .FirstOrDefault(c => (c.SheetName == string.Empty ||
                                                                      c.SheetName == sheetName) &&
                                                                     c.ColumnIndex == colIndex &&
                                                                     c.RowIndex == rowIndex);

        if (cellStyleAssociation is not null && _styles.ContainsKey(cellStyleAssociation.StyleName))
        {
            cell.Style = _styles[cellStyleAssociation.StyleName];
        }
    }

    private void OverWriteStyle(WriteExcelSettings excelSettings, XLSheet sheet, int colIndex)
    {
        var sheetName = sheet.Name;

        var column = sheet.Columns[colIndex];
        // As with cells, the first association for this sheet and column decides the style.
        var columnStyleAssociation = excelSettings.ColumnStyleAssociations
                                                  .FirstOrDefault(c => (c.SheetName == String.Empty ||
                                                                        c.SheetName == sheetName) &&
                                                                       c.ColumnIndex == colIndex);

        if (columnStyleAssociation is not null)
        {
            if (_styles.ContainsKey(columnStyleAssociation.StyleName))
            {
                column.Style = _styles[columnStyleAssociation.StyleName];
            }
                
            // Besides the style, a column definition can carry a width in pixels, which is
            // converted to twips; without a width the column keeps its current size.
            var additionalStyle = excelSettings.AdditionalColumnStyles
                                               .FirstOrDefault(c => c.StyleName == columnStyleAssociation.StyleName);
            if (additionalStyle is not null)
            {
                if (additionalStyle.ColumnWidth.HasValue)
                {
                    column.Width = C1XLBook.PixelsToTwips(additionalStyle.ColumnWidth.Value);
                }
            }
        }
    }

    /// <summary>
    /// Starts from an empty style of the book and sets only the parts the definition provides.
    /// </summary>
    private XLStyle CreateBookStyle(C1XLBook book, AdditionalStyleBase additionalStyle)
    {
        var bookStyle = new XLStyle(book);

        // Missing font parts fall back to the book's default font; for example, a definition with
        // only FontBold true keeps the default name and size and turns bold on.
        if (additionalStyle.IsFontChanged)
        {
            var baseFont = book.DefaultFont;
            bookStyle.Font = new XLFont(
                                        !string.IsNullOrEmpty(additionalStyle.FontName)
                                            ? additionalStyle.FontName
                                            : baseFont.FontName,
                                        additionalStyle.FontSize ?? baseFont.FontSize,
                                        additionalStyle.FontBold ?? baseFont.Bold,
                                        additionalStyle.FontItalic ?? baseFont.Italic);
        }

        // Foreground and background are set only for non-empty color strings, so an empty value
        // leaves the book's default color.
        if (!string.IsNullOrEmpty(additionalStyle.ForegroundColorHex))
        {
            bookStyle.ForeColor = HexToColor(additionalStyle.ForegroundColorHex);
        }

        if (!string.IsNullOrEmpty(additionalStyle.BackgroundColorHex))
        {
            bookStyle.BackColor = HexToColor(additionalStyle.BackgroundColorHex);
        }

        if (additionalStyle.WordWrap.HasValue)
        {
            bookStyle.WordWrap = additionalStyle.WordWrap.Value;
        }

        return bookStyle;
    }

    /// <summary>
    /// Converts the same way as the color helper of the styling class: empty input throws
    /// ArgumentNullException, and any other failure is wrapped with the input in the message.
    /// </summary>
    private static Color HexToColor(string hexValue)
    {
        if (string.IsNullOrEmpty(hexValue))
        {
            throw new ArgumentNullException(nameof(hexValue));
        }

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
}
