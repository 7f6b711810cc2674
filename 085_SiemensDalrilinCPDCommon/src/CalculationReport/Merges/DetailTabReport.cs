/*
 * Builds the IEC detail tab report. It passes the single detail data section through the merge
 * helper, following the same creation path as the calculation tab.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

public class DetailTabReport : ReportBase
{
    public DetailTabReport(IFeederIec feeder, CableDimensioningSavingResult result, ITextProvider textProvider) : base(feeder, result, textProvider)
    {
    }

    internal override void CreateFlowDocument()
    {
        // Each call constructs a new detail section report.
        List<FlowDocument> flowDocuments = new()
        {
            new DetailDataReport(FeederIec, ResultIec, TextProvider).FlowDocument
        };
        FlowDocumentInternal = FlowDocumentHelpers.Merge(flowDocuments);
    }
}
