/*
 * Builds the two read-only flow documents for a UL cable dimensioning information view and exposes
 * them, with two localized tab titles, for binding. The constructor stores its five inputs in
 * fields, reads the titles, and only then builds both documents, because CreateFlowDocuments reads
 * those fields. The info tab report receives all five inputs, while the detail tab report receives
 * only the feeder, the result and the text provider.
 */
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// ViewModel class for UL cable dimensioning information view
    /// </summary>
    public class InformationUlViewModel : ViewModelBase
    {
        private readonly ITextProvider m_TextProvider;
        private readonly IDisclaimerService m_DisclaimerService;
        private readonly IFeederUl m_Feeder;
        private readonly CableDimensioningSavingResultUl m_Result;
        private readonly IInfeedUl m_InfeedSettings;

        public FlowDocument InfoTabFlowDocument { get; private set; }

        public FlowDocument DetailTabFlowDocument { get; private set; }

        public bool IsDetailTabVisible { get; } = true;

        public string CertificatesHintsTabTitle { get; private set; }

        public string InfoTabTitle { get; private set; }

        public InformationUlViewModel(IFeederUl feeder,
            CableDimensioningSavingResultUl cableDimensioningResult,
            ITextProvider textProvider, IDisclaimerService disclaimerService, IInfeedUl infeedSettings)
        {
            m_TextProvider = textProvider;
            m_DisclaimerService = disclaimerService;
            m_Feeder = feeder;
            m_Result = cableDimensioningResult;
            m_InfeedSettings = infeedSettings;
            // With a null text provider both titles stay null, and construction still goes on to
            // build the reports.
            InfoTabTitle = m_TextProvider?.GetText("InfoTabTitle");
            CertificatesHintsTabTitle = m_TextProvider?.GetText("CertificatesHintTabTitle");
            CreateFlowDocuments();
        }

        private void CreateFlowDocuments()
        {
            // Both documents are built once, during construction; their setters are private and
            // nothing in this class assigns them again.
            InfoTabFlowDocument = new InfoBoxTabUlReport(m_Feeder, m_Result, m_TextProvider, m_DisclaimerService,
                m_InfeedSettings).FlowDocument;
            DetailTabFlowDocument = new DetailTabUlReport(m_Feeder, m_Result, m_TextProvider).FlowDocument;
        }
    }
}
