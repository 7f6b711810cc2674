/*
 * Builds a printable flow document listing the calculation assumptions for a UL feeder, once, from
 * the constructor. It creates the document with the shared minimum column width, has
 * ReportBaseHelper fill one styled section with the header text and CalculationAssumptionPoints,
 * and then adds that section to the document.
 */
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.Sts;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public class AssumptionsCalculationUlReport : CalculationReportUlBase
    {
        public AssumptionsCalculationUlReport(IFeederUl feeder, CableDimensioningSavingResultUl cableDimensioningResult, ITextProvider textProvider)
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

            // The section is filled before it is added, so the document receives one complete
            // block.
            ReportBaseHelper.CreateRegion_CalculationAssumptions(section, GetText("CalculationAssumptionHeader"), CalculationAssumptionPoints);
            FlowDocument.Blocks.Add(section);
        }
    }
}
