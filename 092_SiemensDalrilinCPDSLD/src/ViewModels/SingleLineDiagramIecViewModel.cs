/*
 * Builds the single-line diagram for one IEC load feeder. The constructor copies the feeder, load
 * and group out of the model and reads load status and calculation results from the data provider.
 * It then asks a strategy chosen by SldComponentStrategyHelper for the diagram's components,
 * connections, height and separation band. A warning text is composed from the calculation status
 * and any skipped calculation steps, and is handed to the strategy together with the comment and
 * footnote text. The strategy is kept so it can be disposed.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FootNotes;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Common.Helpers;
using Siemens.Dalrilin.CPD.SLD.SLD.Strategy;
using System;
using System.Linq;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Represents a Single Line Diagram View Model
    /// </summary>
    public class SingleLineDiagramIecViewModel : SingleLineDiagramBaseViewModel
    {
        #region Variables
        private CableDimensioningSavingResult m_CalculationResult;
        private readonly IElectricalLoadIec m_ElectricalLoad;
        private readonly IFeederIec m_FeederIec;
        private readonly LoadFeederIecModel m_LoadFeederIecModel;
        private readonly bool m_IsFromLoadGroup;
        #endregion

        #region Constructors

        /// <summary>
        /// The diagram of one IEC load feeder: its status is read, then its parts are laid out by the feeder's strategy.
        /// </summary>
        public SingleLineDiagramIecViewModel(LoadFeederIecModel loadFeederIecModel, ICpdService cpdService,
            Siemens.Dalrilin.CPD.Common.CommonInterfaces.ISldVisibilityInputs sldVisibilityInputs, ICpdAssistant cpdAssistant = null)
            : base(cpdService, sldVisibilityInputs, cpdAssistant)
        {
            // The fields must be set before the two calls below, which read them. Status must be
            // read before components are built, because the warning text depends on the
            // calculation result and statuses. Both methods are sealed, so these constructor calls
            // cannot reach further overrides.
            m_LoadFeederIecModel = loadFeederIecModel;
            m_FeederIec = loadFeederIecModel?.Feeder;
            m_ElectricalLoad = loadFeederIecModel?.ElectricalLoad;
            // A null input set counts as not coming from a load group.
            m_IsFromLoadGroup = sldVisibilityInputs?.FromLoadGroup ?? false;
            LoadFeederGroup = loadFeederIecModel?.Group;
            InitLoadFeederStatus();
            CreateSldComponents();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Feeder
        /// </summary>
        public override ICpdFeeder Feeder
        {
            // This is null when the model or its feeder is null.
            get { return m_FeederIec; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the SLD components
        /// </summary>
        protected sealed override void CreateSldComponents()
        {
            Width = SldUtility.GetSldWidth(m_FeederIec, m_IsFromMainCircuitView, m_IsFromReport);
            // The helper's inputs are computed before the strategy is chosen, so the comment and
            // warning text reflect the status read in InitLoadFeederStatus.
            SldComponentStrategyHelper sldComponentStrategyHelper = new SldComponentStrategyHelper(m_CpdService)
            {
                Comments = GetComment(),
                WarningMessage = GetWarningMessage(),
                SldVisibilityInputs = GetSldVisibilityInputs(ElectricalStandard.IEC, m_IsFromLoadGroup)
            };
            m_SldComponentStrategy = sldComponentStrategyHelper.GetSldComponentStrategy(m_LoadFeederIecModel);
            // With no strategy, the collections, Height and separator position keep their earlier
            // values.
            if (m_SldComponentStrategy != null)
            {
                m_SldComponentStrategy.Components.ToList().ForEach(ComponentCollection.Add);
                m_SldComponentStrategy.Connections.ToList().ForEach(ConnectionCollection.Add);
                Height = m_SldComponentStrategy.CanvasHeight;
                SeparationViewModel = m_SldComponentStrategy.SeparationViewModel;
                // The strategy is expected to supply a separation view model, because its Top is
                // read without a null check.
                SeparatorPositionTop = SeparationViewModel.Top;
            }
        }

        /// <summary>
        /// Method to check whether the SLD has to get updated or not 
        /// </summary>
        /// <param name="changes"></param>
        protected override bool CanUpdateSld(GraphChangeSet changes)
        {
            return CanUpdateSld(changes, m_FeederIec?.ControlDevicesGroup);
        }

        /// <summary>
        /// Selects Information template in right side panel
        /// </summary>
        protected override void OnInfoButtonClick()
        {
            // The content is set before the base call so that the base shows the IEC information
            // view.
            m_Content = new InformationIecViewModel(m_FeederIec, m_CpdService);
            base.OnInfoButtonClick();
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Initiates the load and feeder status
        /// </summary>
        protected sealed override void InitLoadFeederStatus()
        {
            // Without a data provider nothing is read, and the status fields keep their defaults.
            if (m_CpdService?.CpdDataProvider != null)
            {
                LoadStatus = m_CpdService.CpdDataProvider.GetStatusForLoad(m_ElectricalLoad);
                if (m_FeederIec != null)
                {
                    m_CalculationResult = m_CpdService.CpdDataProvider.GetCalculationResult(m_FeederIec);
                    // Statuses are copied only when a result exists, while m_ShowCableProperties
                    // follows m_ShowProperties whenever there is a feeder, even without a result.
                    if (m_CalculationResult != null)
                    {
                        m_OutsideCalculationStatus = m_CalculationResult.OutsideCalculationStatus;
                        m_InsideCalculationStatus = m_CalculationResult.InsideCalculationStatus;
                    }
                    m_ShowCableProperties = m_ShowProperties;
                }
            }
        }

        /// <summary>
        /// Method to navigate to part list 
        /// </summary>
        private protected override void NavigateCommandAction()
        {
            INavigable element = null;
            // The header is compared using current-culture rules; if it matches neither name, null
            // is passed to Navigate.
            if (NavigateHeader.Equals(ControlDevicesDisplayName, StringComparison.CurrentCulture))
            {
                element = m_FeederIec;
            }
            else
            {
                if (NavigateHeader.Equals(ElectricalLoadDisplayName, StringComparison.CurrentCulture))
                {
                    element = m_ElectricalLoad;
                }
            }
            Navigate(element);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// returns comment
        /// </summary>
        /// <returns></returns>
        private string GetComment()
        {
            string compleFootnoteString;
            // The text is empty in the main circuit view or when properties are hidden.
            if (!m_IsFromMainCircuitView && m_ShowProperties)
            {
                compleFootnoteString = CommentFootnoteHelper.GetCompleteCommentAndFootnoteString(m_FeederIec, m_CpdService?.TextProvider);
            }
            else
            {
                compleFootnoteString = string.Empty;
            }
            return compleFootnoteString;
        }

        /// <summary>
        /// Returns warning message 
        /// </summary>
        /// <returns></returns>
        private string GetWarningMessage()
        {
            string warningMessage = string.Empty;
            // The status-based warning is set first, and a skipped short-circuit step below
            // replaces it with its own hint, so that hint wins when both apply.
            if (!IsFeederConfiguredCorrectly())
            {
                warningMessage = SldUtility.GetWarningMessage(m_CpdService?.TextProvider, m_OutsideCalculationStatus);
            }

            bool cableCalculationStepSkipped = AnyCableCalculationStepSkipped();
            if (cableCalculationStepSkipped)
            {
                bool isShortCircuitStepSkipped = false;
                // The flag becomes true if any skipped step's name contains the text, compared
                // ordinally and so case-sensitively.
                m_CalculationResult.SkipInfo.SkippedCalculationSteps.ForEach(step => isShortCircuitStepSkipped = isShortCircuitStepSkipped || step.StepName.Contains("ShortCircuitCalculationStepIec", StringComparison.Ordinal));
                if (isShortCircuitStepSkipped)
                {
                    warningMessage = m_CpdService?.TextProvider.GetText("SkippedShortCircuitCalculationIecHint");
                }
            }
            return warningMessage;
        }

        /// <summary>
        /// Method to verify whether the feeder is configureure correctly or not
        /// </summary>
        /// <returns></returns>
        private bool IsFeederConfiguredCorrectly()
        {
            // Example: with cable properties shown, the result is true regardless of devices. When
            // both flags are false, the feeder is correct only if the provider reports false for
            // missing devices; true, or null from a missing service or provider, gives false and
            // so a warning.
            bool isFeederConfiguredCorrectly = !m_ShowCableProperties && !m_RequiresReconfiguration;
            if (isFeederConfiguredCorrectly)
            {
                bool? hasFeederMissingDevices = m_CpdService?.CpdDataProvider?.HasFeederMissingDevices(m_FeederIec);
                isFeederConfiguredCorrectly = hasFeederMissingDevices == false;
            }
            else
            {
                isFeederConfiguredCorrectly = true;
            }
            return isFeederConfiguredCorrectly;
        }

        /// <summary>
        /// Checks whether cable calculation step has skipped
        /// </summary>
        /// <returns></returns>
        private bool AnyCableCalculationStepSkipped()
        {
            // Returns false when the result or SkipInfo is null, which guards the dereference of
            // SkipInfo in GetWarningMessage.
            return m_CalculationResult?.SkipInfo != null && m_CalculationResult.SkipInfo.CalculationStepsSkipped;
        }
        #endregion Private methods

        #region Protected Mehtod

        /// <summary>
        /// Disposes Resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The strategy is disposed only on explicit disposal, and the null-conditional skips a
            // null strategy; the base dispose runs in every case.
            if (disposing)
            {
                ((SldComponentStrategy)m_SldComponentStrategy)?.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
