using System.Linq;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    /// <summary>
    ///   Information Tab for CPD ToolBox for Calculation Report Task listLegal_Report
    /// </summary>
    public class LegalCalculationUlReport : CalculationReportUlBase
    {
        /// <summary>
        /// Fixed width handed to the legal document helper.
        /// </summary>
        private const double m_Width = 600;
        private readonly IDisclaimerService m_DisclaimerService;
        /// <summary>
        /// Defaults to true so that the four-argument constructor shows the headline.
        /// </summary>
        private readonly bool m_ShowHeadline = true;

        ///  <summary>
        ///    Initializes a new instance of the <see cref="LegalCalculationUlReport" /> class.
        ///  </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="cableDimensioningResult">The cable dimensioning settings result.</param>
        /// <param name="textProvider">The text provider.</param>
        /// <param name="disclaimerService">The disclaimer service.</param>
        public LegalCalculationUlReport(IFeederUl feeder, CableDimensioningSavingResultUl cableDimensioningResult, ITextProvider textProvider, IDisclaimerService disclaimerService)
               : base(feeder, cableDimensioningResult, textProvider)
        {
            m_DisclaimerService = disclaimerService;
            // Each constructor builds the document at once, after its fields are set.
            CreateFlowDocument();
        }

        ///  <summary>
        ///    Initializes a new instance of the <see cref="LegalCalculationUlReport" /> class.
        ///  </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="cableDimensioningResult">The cable dimensioning settings result.</param>
        /// <param name="textProvider">The text provider.</param>
        /// <param name="disclaimerService">The disclaimer service.</param>
        /// <param name="showHeadline">If headline will be shown.</param>
        public LegalCalculationUlReport(IFeederUl feeder, CableDimensioningSavingResultUl cableDimensioningResult, ITextProvider textProvider, IDisclaimerService disclaimerService, bool showHeadline)
               : base(feeder, cableDimensioningResult, textProvider)
        {
            m_DisclaimerService = disclaimerService;
            m_ShowHeadline = showHeadline;
            CreateFlowDocument();
        }

        internal override void CreateFlowDocument()
        {
            // Splitting on the characters '\r' and '\n' separately makes every CRLF pair yield an
            // extra empty string between the lines. A missing service or text gives an empty
            // sequence.
            var disclaimerLinesUl = m_DisclaimerService?.GetDisclaimerTextUl()?.Split("\r\n".ToCharArray()) ?? Enumerable.Empty<string>();
            var hint = GetText("Hint");
            var installInstructionsNote = GetText("LoadFeederInstallationGuidelinesNote");
            var installInstructionsNoteUrl = GetText("LoadFeederInstallationGuidelinesNoteUrl");

            m_FlowDocument = ReportBaseLegalCalculationHelper.CreateLegalDoc(m_Width, m_ShowHeadline, disclaimerLinesUl, hint, installInstructionsNote, installInstructionsNoteUrl);
        }
    }
}
