/*
 * Static building blocks for report flow documents: left-aligned paragraphs, a header with a
 * bullet list, label/value table rows, paragraphs with hyperlinks, two-column tables, and the
 * click handler that opens a link. The row methods share a running row index passed by ref. Each
 * appends a row, fills Rows[i], then increments i. So before each call, i must equal the number of
 * rows already in the group; otherwise the cells land in an earlier row or indexing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public static class ReportBaseHelper
    {
        public static Paragraph GetParagraphWithAlignmentLeft(string label)
        {
            var p = new Paragraph(new Run(label))
            {
                TextAlignment = TextAlignment.Left
            };

            return p;
        }

        /// <summary>
        /// The header paragraph is always added; the bullet list is added only when points is
        /// non-null and non-empty. A null section adds nothing.
        /// </summary>
        public static void CreateRegion_CalculationAssumptions(Section section, string header, IEnumerable<string> points)
        {
            if (section == null)
            {
                return;
            }

            var h = new Paragraph(new Run(header));
            section.Blocks.Add(h);

            if (points != null && points.Any())
            {
                var l = new List();
                foreach (var point in points)
                {
                    l.ListItems.Add(new ListItem(new Paragraph(new Run(point))));
                }

                section.Blocks.Add(l);
            }
        }

        /// <summary>
        /// Adds a new row to the specified TableRowGroup with a label and a value.
        /// </summary>
        /// <param name="currentRowGroup">TableRowGroup</param>
        /// <param name="label">label</param>
        /// <param name="value">value</param>
        /// <param name="i">integer indicator</param>
        public static void AddRow(TableRowGroup currentRowGroup, string label, string value, ref int i)
        {
            // A null group returns before i is incremented, so the caller's counter stays in step
            // with the rows.
            if (currentRowGroup == null)
            {
                return;
            }

            var p1 = GetParagraphWithAlignmentLeft(label);
            var p2 = GetParagraphWithAlignmentLeft(value);

            currentRowGroup.Rows.Add(new TableRow());
            currentRowGroup.Rows[i].Cells.Add(new TableCell(p1));
            // An empty middle cell separates the label from the value, giving three cells per row.
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
            currentRowGroup.Rows[i].Cells.Add(new TableCell(p2));
            i = i + 1;
        }

        /// <summary>
        /// Same layout as the string overload, but the caller's block becomes the value cell, e.g.
        /// a paragraph holding a link.
        /// </summary>
        public static void AddRow(TableRowGroup currentRowGroup, string label, Block value, ref int i)
        {
            if (currentRowGroup == null)
            {
                return;
            }

            var p1 = GetParagraphWithAlignmentLeft(label);

            currentRowGroup.Rows.Add(new TableRow());
            currentRowGroup.Rows[i].Cells.Add(new TableCell(p1));
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
            currentRowGroup.Rows[i].Cells.Add(new TableCell(value));
            i = i + 1;
        }

        /// <summary>
        /// Two cells only, with no empty middle cell and no explicit left alignment.
        /// </summary>
        public static void AddRowWithoutAlignment(TableRowGroup currentRowGroup, string label, string value, ref int i)
        {
            if (currentRowGroup == null)
            {
                return;
            }

            currentRowGroup.Rows.Add(new TableRow());
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(label))));
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(value))));
            i = i + 1;
        }

        /// <summary>
        /// The initial text is always added. The hyperlink and the ending text are added only when
        /// linkText is non-empty. new Uri throws UriFormatException if linkText is not an absolute
        /// URI.
        /// </summary>
        public static Paragraph CreateParagraphWihtLink(string linkText, string? intialText = null, string? endingText = null)
        {
            var p = new Paragraph(new Run(intialText));
            var s = linkText;
            var l = new Hyperlink(new Run(s));
            if (!s.IsNullOrEmpty())
            {
                l.RequestNavigate += Hyperlink_RequestNavigate;
                l.NavigateUri = new Uri(s);
                p.Inlines.Add(l);
                if (!endingText.IsNullOrEmpty())
                {
                    p.Inlines.Add(endingText);
                }
            }

            return p;
        }

        /// <summary>
        /// Two columns of Printing_TableColumnWidth each, plus one empty row group for AddRow to
        /// fill; CreateInsideCharacteristicsTable builds the same layout.
        /// </summary>
        public static Table CreateOutsideCharacteristicsTable()
        {
            var t = new Table();
            t.Columns.Add(
                new TableColumn()
                {
                    Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth)
                });
            t.Columns.Add(
                new TableColumn()
                {
                    Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth)
                });
            t.RowGroups.Add(new TableRowGroup());

            return t;
        }

        public static Table CreateInsideCharacteristicsTable()
        {
            var t = new Table();
            t.Columns.Add(
                new TableColumn()
                {
                    Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth)
                });

            t.Columns.Add(
                new TableColumn()
                {
                    Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth)
                });

            t.RowGroups.Add(new TableRowGroup());
            return t;
        }

        /// <summary>
        /// Opens the clicked link and marks the event handled. Null arguments are ignored. A
        /// SystemException is logged as a warning, is not rethrown, and leaves Handled false.
        /// </summary>
        public static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs? e)
        {
            if (e == null)
            {
                return;
            }

            try
            {
                var uri = e.Uri;
                uri?.Launch();

                e.Handled = true;
            }
            catch (SystemException ex)
            {
                CPDLogger.Warn(ex, "Failed to open installation guidelines link");
            }
        }
    }
}
