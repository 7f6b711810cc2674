/*
 * Builds a printable UL detail-data report: certificate numbers and certificate links for the
 * contactor, breaker and overload relay, followed by a comment. The constructor builds the
 * document once. CreateFlowDocument makes a styled section with an empty spacer block at the top,
 * and CreateRegion_DetailData adds a three-column table. The table rows come from three
 * certificate helpers and a final comment row. A single row counter is threaded through the
 * helpers so that each row lands at the next index.
 */
using System.Windows;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.Sts;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public class DetailDataUlReport : CalculationReportUlBase
    {
        public DetailDataUlReport(IFeederUl feeder, CableDimensioningSavingResultUl cableDimensioningResult, ITextProvider textProvider)
            : base(feeder, cableDimensioningResult, textProvider)
        {
            CreateFlowDocument();
        }

        internal override void CreateFlowDocument()
        {
            m_FlowDocument = new FlowDocument
            {
                ColumnWidth = CalculationReportBaseStyles.MinimumColumnWidth
            };

            var section = new Section
            {
                FontFamily = CalculationReportBaseStyles.Printing_FontFamily,
                FontSize = CalculationReportBaseStyles.FontSize
            };

            // An empty paragraph in its own section acts as vertical spacing above the table.
            section.Blocks.Add(new Section(new Paragraph(new Run(string.Empty))));

            CreateRegion_DetailData(section);
            FlowDocument.Blocks.Add(section);
        }

        private void CreateRegion_DetailData(Section section)
        {
            // Without a text provider no labels can be looked up, so the table is skipped and the
            // section holds only the spacer.
            if (m_TextProvider == null)
            {
                return;
            }

            var table = new Table();
            // There are three columns: the label, a spacer of the shared printing width, and the
            // value.
            table.Columns.Add(new TableColumn { Width = new GridLength(200) });
            table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnSpacer) });
            table.Columns.Add(new TableColumn { Width = new GridLength(400) });

            table.RowGroups.Add(new TableRowGroup());
            TableRowGroup currentRowGroup = table.RowGroups[0];
            var i = 0;

            // Each helper takes the current row index and returns it after adding its rows. Rows
            // appear only for non-empty values, so the counter depends on how many rows were
            // written. The comment row is always added last.
            i = CreateContactorCertificateRow(currentRowGroup, i, "\n \n");
            i = CreateBreakerCertificateRow(currentRowGroup, i, "\n \n");
            i = CreateOverloadRelayCertificateRow(currentRowGroup, i, "\n \n");
            ReportBaseHelper.AddRow(currentRowGroup, m_TextProvider.GetText("Cpd_Comment"), Comment + "\n \n", ref i);

            section.Blocks.Add(table);
        }

        private int CreateOverloadRelayCertificateRow(TableRowGroup currentRowGroup, int i, string lineBreak)
        {
            if (!string.IsNullOrEmpty(CertificateOverloadRelay))
            {
                ReportBaseHelper.AddRow(currentRowGroup, m_TextProvider.GetText("CertificateNumberOverloadRelayText"), CertificateOverloadRelay + lineBreak, ref i);
            }

            if (!string.IsNullOrEmpty(SiosLinkOverloadRelay))
            {
                // For the link row the line break is appended to the label, because the value here
                // is a paragraph holding a link rather than a string.
                ReportBaseHelper.AddRow(currentRowGroup, m_TextProvider.GetText("OverloadRelayCertificateInSiosText") + lineBreak, ReportBaseHelper.CreateParagraphWihtLink(SiosLinkOverloadRelay), ref i);
            }

            return i;
        }

        private int CreateBreakerCertificateRow(TableRowGroup currentRowGroup, int i, string lineBreak)
        {
            if (!string.IsNullOrEmpty(CertificateBreaker1))
            {
                ReportBaseHelper.AddRow(currentRowGroup, m_TextProvider.GetText("CertificateNumber1BreakerText"), CertificateBreaker1 + lineBreak, ref i);
            }

            if (!string.IsNullOrEmpty(SiosLinkBreaker1))
            {
                ReportBaseHelper.AddRow(currentRowGroup, m_TextProvider.GetText("BreakerCertificateIn1SiosText") + lineBreak, ReportBaseHelper.CreateParagraphWihtLink(SiosLinkBreaker1), ref i);
            }

            return i;
        }

        private int CreateContactorCertificateRow(TableRowGroup currentRowGroup, int i, string lineBreak)
        {
            if (!string.IsNullOrEmpty(CertificateContactor))
            {
                ReportBaseHelper.AddRow(currentRowGroup, m_TextProvider.GetText("CertificateNumberContactorText"), CertificateContactor + lineBreak, ref i);
            }

            if (!string.IsNullOrEmpty(ContactorCertificateSios))
            {
                ReportBaseHelper.AddRow(currentRowGroup, m_TextProvider.GetText("ContactorCertificateInSiosText") + lineBreak, ReportBaseHelper.CreateParagraphWihtLink(ContactorCertificateSios), ref i);
            }

            return i;
        }
    }
}
