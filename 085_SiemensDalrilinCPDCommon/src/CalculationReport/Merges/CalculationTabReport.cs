/*
 * Builds the IEC feeder's calculation tab report. It creates three section reports (assumptions,
 * data and Ik data) from the same feeder, result and text provider, then merges their flow
 * documents into the one document this report holds.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

public class CalculationTabReport : ReportBase
{
    public CalculationTabReport(IFeederIec feeder, CableDimensioningSavingResult result, ITextProvider textProvider) : base(feeder, result, textProvider)
    {
    }

    internal override void CreateFlowDocument()
    {
        List<FlowDocument> flowDocuments = new()
        {
            new AssumptionsCalculationReport(FeederIec, ResultIec, TextProvider).FlowDocument,
            new DataCalculationReport(FeederIec, ResultIec, TextProvider).FlowDocument,
            new IkDataCalculationReport(FeederIec, ResultIec, TextProvider).FlowDocument
        };
        // Keeps the merged document in the base class's internal field.
        FlowDocumentInternal = FlowDocumentHelpers.Merge(flowDocuments);
    }
}
