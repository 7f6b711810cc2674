/*
 * Helpers for WPF flow documents used by the calculation reports: they turn a document or text
 * range into an RTF string and merge several report documents into one. The merged report classes
 * call Merge to combine their sub-reports into one document with a shared print column width, font
 * and size.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Documents;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    internal static class FlowDocumentHelpers
    {
        /// <summary>
        /// Saves the range as RTF into memory and reads it back as text; a null range returns null.
        /// </summary>
        public static string TextRangeToRtfString(this TextRange textRange)
        {
            if (textRange is null)
            {
                return null;
            }

            using var ms = new MemoryStream();

            textRange.Save(ms, DataFormats.Rtf);
            // Rewinds after Save, because the stream position is then at the end and reading from
            // there would give an empty string.
            ms.Seek(0, SeekOrigin.Begin);

            using var reader = new StreamReader(ms);
            // Carriage returns are removed, so line breaks in the result are bare line feeds.
            return reader.ReadToEnd().Replace("\r", "", System.StringComparison.InvariantCulture);
        }

        public static string FlowDocumentToRtfString(this FlowDocument document)
        {
            if (document is null)
            {
                return null;
            }

            // Covers the whole document, from ContentStart to ContentEnd.
            var tr = new TextRange(document.ContentStart, document.ContentEnd);
            return TextRangeToRtfString(tr);
        }

        public static FlowDocument Merge(IEnumerable<FlowDocument> docs)
        {
            // Null input, or input that IsEmpty reports as empty, returns null rather than an
            // empty document.
            if (docs is null || docs.IsEmpty())
            {
                return null;
            }

            var doc = new FlowDocument();
            doc.ColumnWidth = CalculationReportBaseStyles.Printing_ColumWidth;

            var section = new Section { FontSize = CalculationReportBaseStyles.FontSize, FontFamily = CalculationReportBaseStyles.Printing_FontFamily };
            // All blocks are first collected into a list, so no source Blocks collection is being
            // enumerated while its blocks are moved into the new section.
            var blocks = new System.Collections.Generic.List<Block>();

            foreach (var document in docs)
            {
                blocks.AddRange(document.Blocks);
                // A Section with an empty paragraph follows each document, the last one included,
                // as spacing.
                blocks.Add(new Section(new Paragraph(new Run(string.Empty))));
            }

            foreach (var block in blocks)
            {
                section.Blocks.Add(block);
            }

            doc.Blocks.Add(section);
            return doc;
        }
    }
}
