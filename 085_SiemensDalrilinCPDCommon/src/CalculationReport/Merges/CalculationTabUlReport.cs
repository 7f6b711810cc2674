/*
 * Builds the UL calculation tab report from the UL feeder and result. The single assumptions
 * section is wrapped in a list so it goes through the same merge helper as the multi-section
 * reports.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

public class CalculationTabUlReport : ReportUlBase
{
    public CalculationTabUlReport(IFeederUl feeder,
                                  CableDimensioningSavingResultUl result,
                                  ITextProvider textProvider) : base(feeder, result, textProvider)
    {
    }

    #region ReportUlBase


    internal override void CreateFlowDocument()
    {
        List<FlowDocument> flowDocuments = new()
        {
            new AssumptionsCalculationUlReport(m_Feeder, m_Result, m_TextProvider).FlowDocument,
        };
        // Stores the merged result in the base class's flow document field.
        m_FlowDocument = FlowDocumentHelpers.Merge(flowDocuments);
    }


    #endregion ReportUlBase
}
