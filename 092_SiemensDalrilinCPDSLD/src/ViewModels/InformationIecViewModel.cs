using System.Windows.Documents;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// This class show the user all necessary information about the current IEC starter.
    /// </summary>
    public class InformationIecViewModel : ViewModelBase
    {
        #region Fields
        private readonly ITextProvider m_TextProvider;
        private readonly IFeederIec m_FeederIec;
        private readonly CableDimensioningSavingResult m_Result;
        private readonly ICpdService m_CpdService;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the IEC infobox flow document information.
        /// </summary>
        public FlowDocument InfoTabFlowDocument { get; private set; }

        /// <summary>
        /// Gets the IEC calculation flow document information.
        /// </summary>
        public FlowDocument CalcTabFlowDocument { get; private set; }

        /// <summary>
        /// Gets the IEC detail flow document information.
        /// </summary>
        public FlowDocument DetailTabFlowDocument { get; private set; }

        /// <summary>
        /// Gets the CalculationTab title.
        /// </summary>
        public string CalculationTabTitle { get; private set; }

        /// <summary>
        /// Gets the InfoTab title.
        /// </summary>
        public string InfoTabTitle { get; private set; }

        /// <summary>
        /// Gets the detail tab title.
        /// </summary>
        public string DetailTabTitle { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is detail TabVisible.
        /// </summary>
        public bool IsDetailTabVisible { get; } // Detail tab should be not visible for user defined loads.
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InformationIecViewModel"/> class
        /// </summary>
        /// <param name="feeder">The IFeederIec</param>
        /// <param name="cpdService">interface ot the CPD service</param>
        public InformationIecViewModel(IFeederIec feeder, ICpdService cpdService)
        {
            m_CpdService = cpdService;
            m_TextProvider = cpdService?.TextProvider;
            m_FeederIec = feeder;
            // The result may be null without a service or data provider, and it is passed to every
            // report as given.
            m_Result = cpdService?.CpdDataProvider?.GetCalculationResult(m_FeederIec);
            InfoTabTitle = m_TextProvider?.GetText("InfoTabTitle");
            CalculationTabTitle = m_TextProvider?.GetText("CalculationTabTitle");
            DetailTabTitle = m_TextProvider?.GetText("CertificatesHintTabTitle");
            // The detail tab is hidden only when the load is user-defined; a null feeder or load
            // keeps it visible.
            IsDetailTabVisible = feeder?.AssociatedLoad?.IsUserDefinedLoad != true;
            // The flow documents are built eagerly in the constructor, so the reports see the
            // feeder and result as they are at construction time.
            CreateFlowDocuments();
        }
        #endregion Constructor

        #region Private Methods
        private void CreateFlowDocuments()
        {
            InfoTabFlowDocument = new InfoboxTabReport(m_FeederIec, m_Result, m_CpdService).FlowDocument;
            CalcTabFlowDocument = new CalculationTabReport(m_FeederIec, m_Result, m_TextProvider).FlowDocument;
            if (IsDetailTabVisible)
            {
                // DetailTabFlowDocument stays null while the tab is hidden.
                DetailTabFlowDocument = new DetailTabReport(m_FeederIec, m_Result, m_TextProvider).FlowDocument;
            }
        }
        #endregion
    }
}
