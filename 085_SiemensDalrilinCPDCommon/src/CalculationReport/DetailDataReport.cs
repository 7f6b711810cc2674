/*
 * Builds a flow document for an IEC feeder with a details table. The table holds a planning-info
 * link, the certificate number and certificate link, and the comment. A section with an empty
 * paragraph goes first. The table is added only when a text provider exists. The certificate rows
 * are left out for CPD feeders that use overcurrent-only protection. Empty values are shown as
 * "-".
 */
using System;
using System.Windows;
using System.Windows.Documents;

using Siemens.Dalrilin.CableDimensioning.Common;

using Cyravex.Plugin.Product.LoadFeeder;
using Section = System.Windows.Documents.Section;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport;

public class DetailDataReport : CalculationReportBase
{
    public DetailDataReport(IFeederIec feeder, CableDimensioningSavingResult cableDimensioningResult, ITextProvider textProvider)
        : base(feeder, cableDimensioningResult, textProvider)
    {
        CreateFlowDocument();
    }

    internal override void CreateFlowDocument()
    {
        FlowDocumentInternal = new FlowDocument();
        FlowDocumentInternal.ColumnWidth = CalculationReportBaseStyles.MinimumColumnWidth;

        var contentSection = new Section
                             {
                                 FontFamily = CalculationReportBaseStyles.Printing_FontFamily,
                                 FontSize = CalculationReportBaseStyles.FontSize
                             };

        // The empty paragraph puts a blank line above the table.
        contentSection.Blocks.Add(new Section(new Paragraph(new Run(String.Empty))));

        CreateRegion_DetailData(contentSection);
        FlowDocument.Blocks.Add(contentSection);
    }

    private void CreateRegion_DetailData(Section section)
    {
        // Without a text provider no table is added, so only the empty spacer section remains.
        if (TextProvider == null)
        {
            return;
        }

        Table table = new Table();
        // The first column is 75 narrower and the third 75 wider than the standard width, so the
        // total width matches the other report tables.
        table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth - 75) });
        table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnSpacer) });
        table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth + 75) });
        table.RowGroups.Add(new TableRowGroup());

        TableRowGroup rowGroup = table.RowGroups[0];
        int currentRow = 0;

        // The appended "\n \n" adds blank lines below the label, which spaces the rows apart.
        ReportBaseHelper.AddRow(rowGroup, TextProvider.GetText("MoreInfoOnPlanningText") + "\n \n", ReportBaseHelper.CreateParagraphWihtLink(TextProvider.GetText("MoreInfoOnPlanningValue")), ref currentRow);

        // Certificate rows appear for any feeder that is not an ICpdFeeder, and for a CPD feeder
        // unless its protection type is OnlyOverCurrentProtection.
        if (FeederIec is not ICpdFeeder cpd || cpd.ProtectionType != ProtectionType.OnlyOverCurrentProtection)
        {
            string certificateNumberValue = string.IsNullOrEmpty(CertificateNumber) ? "-" : CertificateNumber;
            ReportBaseHelper.AddRow(rowGroup, TextProvider.GetText("CertificateNumberIecText"), certificateNumberValue + "\n \n", ref currentRow);

            // A missing link shows "-" instead of a hyperlink paragraph.
            if (string.IsNullOrEmpty(SiosLink))
            {
                ReportBaseHelper.AddRow(rowGroup, TextProvider.GetText("CertificateInSiosIecText") + "\n \n", "-", ref currentRow);
            }
            else
            {
                ReportBaseHelper.AddRow(rowGroup, TextProvider.GetText("CertificateInSiosIecText") + "\n \n", ReportBaseHelper.CreateParagraphWihtLink(SiosLink), ref currentRow);
            }
        }

        string commentValue = string.IsNullOrEmpty(Comment) ? "-" : Comment;
        ReportBaseHelper.AddRow(rowGroup, TextProvider.GetText("Cpd_Comment"), commentValue, ref currentRow);

        section.Blocks.Add(table);
    }
}
