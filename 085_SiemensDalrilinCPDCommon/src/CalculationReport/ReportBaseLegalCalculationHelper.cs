/*
 * Builds a stand-alone FlowDocument for the legal text. It has one column of the given width
 * holding, in order, an optional underlined headline, each non-empty disclaimer, and an
 * installation-guideline hint with an optional link. A blank row follows the headline and each
 * disclaimer, and i tracks how many rows have been added.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using Siemens.Dalrilin.CPD.Common.Helpers;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public static class ReportBaseLegalCalculationHelper
    {
        public static FlowDocument CreateLegalDoc(double width,
                                                  bool showHeadline,
                                                  IEnumerable<string> disclaimer,
                                                  string headline,
                                                  string hintText,
                                                  string hintAddress)
        {
            var flowDocument = new FlowDocument { ColumnWidth = width };
            var mainSection = new Section
            {
                FontFamily = CalculationReportBaseStyles.Printing_FontFamily,
                FontSize = CalculationReportBaseStyles.FontSize
            };
            var mainTable = new Table();
            mainTable.Columns.Add(new TableColumn { Width = new GridLength(width) });
            mainTable.RowGroups.Add(new TableRowGroup());
            var currentRowGroup = mainTable.RowGroups[0];
            // Equals the number of rows added so far, so Rows[i++] always addresses the row just
            // added.
            var i = 0;

            if (showHeadline)
            {
                currentRowGroup.Rows.Add(new TableRow());
                // The headline is underlined and followed by an empty row as spacing.
                currentRowGroup.Rows[i++].Cells.Add(new TableCell(new Paragraph(new Underline(new Run(headline)))));
                currentRowGroup.Rows.Add(new TableRow());
                currentRowGroup.Rows[i++].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
            }

            if (disclaimer != null)
            {
                foreach (var singleDisclaimer in disclaimer)
                {
                    // Null or empty disclaimers add neither a text row nor a spacer row.
                    if (!string.IsNullOrEmpty(singleDisclaimer))
                    {
                        currentRowGroup.Rows.Add(new TableRow());
                        currentRowGroup.Rows[i++].Cells.Add(new TableCell(new Paragraph(new Run(singleDisclaimer))));

                        currentRowGroup.Rows.Add(new TableRow());
                        currentRowGroup.Rows[i++].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
                    }
                }
            }

            // i is passed by value, so the hint row's index equals the number of rows added above
            // it.
            AddInstallGuidelines(currentRowGroup, hintText, hintAddress, i);

            mainSection.Blocks.Add(mainTable);
            flowDocument.Blocks.Add(mainSection);

            return flowDocument;
        }

        /// <summary>
        /// Adds a final row only when hint text exists; the link is added only when an address is
        /// given. new Uri throws if the address is not an absolute URI.
        /// </summary>
        private static void AddInstallGuidelines(TableRowGroup currentRowGroup, string hintText, string hintAddr, int row)
        {
            if (currentRowGroup == null)
            {
                return;
            }

            if (!hintText.IsNullOrEmpty())
            {
                // The appended space separates the hint text from the link that follows it.
                var p = new Paragraph(new Run(hintText + " "));
                if (!hintAddr.IsNullOrEmpty())
                {
                    var l = new Hyperlink(new Run(hintAddr));
                    l.RequestNavigate += ReportBaseHelper.Hyperlink_RequestNavigate;
                    l.NavigateUri = new System.Uri(hintAddr);
                    p.Inlines.Add(l);
                }

                currentRowGroup.Rows.Add(new TableRow());
                currentRowGroup.Rows[row].Cells.Add(new TableCell(p));
            }
        }
    }
}
