/*
 * Builds the UL detail tab report. It creates one detail data section from the base class's
 * m_Feeder, m_Result and m_TextProvider fields and merges it into the document this report holds.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

public class DetailTabUlReport : ReportUlBase
{
    public DetailTabUlReport(IFeederUl feeder,
                             CableDimensioningSavingResultUl result,
                             ITextProvider textProvider) : base(feeder, result, textProvider)
    {
    }

    #region ReportUlBase

    internal override void CreateFlowDocument()
    {
        List<FlowDocument> flowDocuments = new()
        {
            new DetailDataUlReport(m_Feeder, m_Result, m_TextProvider).FlowDocument,
        };
        // Assigns the merged result to m_FlowDocument.
        m_FlowDocument = FlowDocumentHelpers.Merge(flowDocuments);
    }

    #endregion ReportUlBase
}
