using System.Collections.Generic;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges
{
    /// <summary>
    ///   Generates Report for printing or exporting for the infobox
    /// </summary>
    public class PrintingInfoboxReportUl : ReportBase
    {
        private readonly IDisclaimerService m_DisclaimerService;
        private readonly IInfeedUl m_InfeedSettings;

        /// <summary>
        ///   Initializes a new instance of the <see cref="PrintingInfoboxReportUl" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="result">The result.</param>
        /// <param name="textProvider">The text provider.</param>
        /// <param name="disclaimerService">The disclaimer Service.</param>
        /// <param name="infeedSettings">The infeed Settings.</param>
        public PrintingInfoboxReportUl(IFeederUl feeder, CableDimensioningSavingResultUl result, ITextProvider textProvider, IDisclaimerService disclaimerService, IInfeedUl infeedSettings)
               : base(feeder, result, textProvider)
        {
            m_DisclaimerService = disclaimerService;
            m_InfeedSettings = infeedSettings;
        }

        /// <summary>
        ///   Creates the flow document.
        /// </summary>
        internal override void CreateFlowDocument()
        {
            // The info box part goes first and the detail part after it, in the order of the list.
            var detailTabReport = new DetailTabUlReport(FeederUl, ResultUl, TextProvider);

            var infoBoxTabUlReport = new InfoBoxTabUlReport(FeederUl, ResultUl, TextProvider, m_DisclaimerService, m_InfeedSettings);

            var docs = new List<FlowDocument>
                       {
                           infoBoxTabUlReport.FlowDocument,
                           detailTabReport.FlowDocument
                       };

            // A null from Merge is not possible here, because the list always holds two entries.
            FlowDocumentInternal = FlowDocumentHelpers.Merge(docs);
        }
    }
}
