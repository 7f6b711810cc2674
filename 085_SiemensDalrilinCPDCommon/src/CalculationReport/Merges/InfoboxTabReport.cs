using System.Collections.Generic;
using System.Windows.Documents;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges
{
    /// <summary>
    ///   Representing the report for the infobox in the UI.
    /// </summary>
    public class InfoboxTabReport : ReportBase
    {
        private readonly IDisclaimerService m_DisclaimerService;
        private readonly ICpdService m_CpdService;

        /// <summary>
        ///   Initializes a new instance of the <see cref="InfoboxTabReport" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="result">The result.</param>
        /// <param name="cpdService">The CPD service.</param>
        public InfoboxTabReport(IFeederIec feeder, CableDimensioningSavingResult result, ICpdService cpdService)
               : base(feeder, result, cpdService?.TextProvider)
        {
            m_CpdService = cpdService;
            // Each service is read null-conditionally, so a null cpdService passes null into the
            // base class and into the reports.
            m_DisclaimerService = cpdService?.DisclaimerService;
        }

        /// <summary>
        ///   Creates the flow document.
        /// </summary>
        internal override void CreateFlowDocument()
        {
            // The info part comes before the legal part, and the merged document keeps that order.
            var docs = new List<FlowDocument>
                       {
                           new InfoCalculationReport(FeederIec, ResultIec, m_CpdService).FlowDocument,
                           new LegalCalculationIecReport(FeederIec, ResultIec, TextProvider, m_DisclaimerService).FlowDocument
                       };

            // No document is built in the constructor; the base class is expected to call this
            // method.
            FlowDocumentInternal = FlowDocumentHelpers.Merge(docs);
        }
    }
}
