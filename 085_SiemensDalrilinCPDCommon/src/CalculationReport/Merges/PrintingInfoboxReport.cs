using System.Collections.Generic;
using System.Windows.Documents;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges
{
    /// <summary>
    ///   Generates Report for printing or exporting for the infobox
    /// </summary>
    public class PrintingInfoboxReport : ReportBase
    {
        private readonly ICpdService m_CpdService;

        /// <summary>
        ///   Initializes a new instance of the <see cref="PrintingInfoboxReport" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="result">The result.</param>
        /// <param name="cpdService">The CPD service.</param>
        public PrintingInfoboxReport(IFeederIec feeder, CableDimensioningSavingResult result, ICpdService cpdService)
               : base(feeder, result, cpdService?.TextProvider)
        {
            m_CpdService = cpdService;
        }

        /// <summary>
        ///   Creates the flow document.
        /// </summary>
        internal override void CreateFlowDocument()
        {
            var docs = new List<FlowDocument>();

            var infoReport = new InfoCalculationReport(FeederIec, ResultIec, m_CpdService);
            var assumptionReport = new AssumptionsCalculationReport(FeederIec, ResultIec, TextProvider);
            var dataReport = new DataCalculationReport(FeederIec, ResultIec, TextProvider);
            var ikDataReport = new IkDataCalculationReport(FeederIec, ResultIec, TextProvider);

            docs.Add(infoReport.FlowDocument);
            docs.Add(assumptionReport.FlowDocument);
            docs.Add(dataReport.FlowDocument);
            docs.Add(ikDataReport.FlowDocument);

            // The detail table is added unless the load is user-defined; an unknown load counts as
            // not user-defined, so the table is added.
            if (FeederIec?.AssociatedLoad?.IsUserDefinedLoad != true)
            {
                var tableAnnotationReport = new DetailTabReport(FeederIec, ResultIec, TextProvider);
                docs.Add(tableAnnotationReport.FlowDocument);
            }

            // Sections appear in the order they were added to the list.
            FlowDocumentInternal = FlowDocumentHelpers.Merge(docs);
        }
    }
}
