/*
 * Builds the single-line diagram for one UL load feeder. The constructor keeps the feeder, load
 * and group from the model. InitLoadFeederStatus then reads the load validation and the
 * calculation result. Only after that does CreateSldComponents lay out the diagram, because its
 * warning message is built from the outside calculation status read there. The layout comes from a
 * strategy chosen by SldComponentStrategyHelper; this class copies the strategy's components,
 * connections, height and separator, and disposes it with the view model.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using static Siemens.Dalrilin.CPD.Common.Utility;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Common.Helpers;
using Siemens.Dalrilin.CPD.SLD.SLD.Strategy;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class SingleLineDiagramUlViewModel : SingleLineDiagramBaseViewModel
    {
        private readonly IElectricalLoadUl m_ElectricalLoadUl;
        private CableDimensioningSavingResultUl m_CalculationResult;
        private readonly IFeederUl m_FeederUl;
        private readonly LoadFeederUlModel m_LoadFeederUlModel;

        /// <summary>
        /// The diagram of one UL load feeder: its status is read, then its parts are laid out by the feeder's strategy.
        /// </summary>
        public SingleLineDiagramUlViewModel(LoadFeederUlModel loadFeederUlModel, ICpdService cpdService,
            Siemens.Dalrilin.CPD.Common.CommonInterfaces.ISldVisibilityInputs sldVisibilityInputs, ICpdAssistant cpdAssistant = null)
            : base(cpdService, sldVisibilityInputs, cpdAssistant)
        {
            m_LoadFeederUlModel = loadFeederUlModel;
            // The null-conditional reads mean a null model leaves the feeder, load and group null
            // instead of throwing here.
            m_FeederUl = loadFeederUlModel?.Feeder;
            m_ElectricalLoadUl = loadFeederUlModel?.ElectricalLoad;
            LoadFeederGroup = loadFeederUlModel?.Group;
            InitLoadFeederStatus();
            CreateSldComponents();
        }

        /// <inheritdoc/>
        public override ICpdFeeder Feeder => m_FeederUl;

        /// <inheritdoc/>
        protected override sealed void CreateSldComponents()
        {
            // Width is set before a strategy is requested and is kept even when no strategy is
            // found.
            Width = SldUtility.GetSldWidth(m_FeederUl, m_IsFromMainCircuitView, m_IsFromReport);

            var sldComponentStrategyHelper = new SldComponentStrategyHelper(m_CpdService)
            {
                Comments = GetComment(),
                WarningMessage = GetWarningMessage(),
                SldVisibilityInputs = GetSldVisibilityInputs(ElectricalStandard.UL, false),
            };

            m_SldComponentStrategy = sldComponentStrategyHelper.GetSldComponentStrategy(m_LoadFeederUlModel);

            // Without a strategy, the collections stay empty, and Height, SeparationViewModel and
            // SeparatorPositionTop keep their earlier values.
            if (m_SldComponentStrategy is not null)
            {
                m_SldComponentStrategy.Components.ToList().ForEach(ComponentCollection.Add);
                m_SldComponentStrategy.Connections.ToList().ForEach(ConnectionCollection.Add);

                Height = m_SldComponentStrategy.CanvasHeight;

                SeparationViewModel = m_SldComponentStrategy.SeparationViewModel;
                SeparatorPositionTop = SeparationViewModel.Top;
            }
        }

        /// <summary>
        /// Checks if the Canvas needs update.
        /// </summary>
        /// <param name="changes">Changes of sld. </param>
        /// <returns>Returns true if needs updating false othervise.</returns>
        protected override bool CanUpdateSld(GraphChangeSet changes)
        {
            // Delegates to the base check, passing the feeder's control device group, or null when
            // there is no feeder.
            return CanUpdateSld(changes, m_FeederUl?.ControlDevicesGroup);
        }

        /// <summary>
        /// Opens the information window.
        /// </summary>
        protected override void OnInfoButtonClick()
        {
            // The information view model is assigned to m_Content before the base handler runs. It
            // uses the calculation result cached by InitLoadFeederStatus and infeed settings that
            // are null when no data provider or UL infeed helper exists.
            var infeed = m_CpdService.CpdDataProvider?.InfeedHelperUl?.GetInfeedSettings(m_FeederUl);
            m_Content = new InformationUlViewModel(m_FeederUl, m_CalculationResult, m_CpdService?.TextProvider, m_CpdService?.DisclaimerService, infeed);
            base.OnInfoButtonClick();
        }

        protected override sealed void InitLoadFeederStatus()
        {
            // Nothing is read without a data provider, so the load status, calculation statuses
            // and cable property flag keep their defaults.
            if (m_CpdService?.CpdDataProvider != null)
            {
                //Add status from load
                LoadStatus = m_CpdService.LoadValidator.Validate(m_ElectricalLoadUl);

                m_CalculationResult = m_CpdService.CpdDataProvider.GetCalculationResult(m_FeederUl);
                // The inside and outside statuses are copied only when a calculation result
                // exists; otherwise they keep their previous values.
                if (m_CalculationResult != null)
                {
                    m_OutsideCalculationStatus = m_CalculationResult.OutsideCalculationStatus;
                    m_InsideCalculationStatus = m_CalculationResult.InsideCalculationStatus;
                }

                //Add properties for cable
                m_ShowCableProperties = m_ShowProperties;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The strategy is disposed only when it is the concrete SldComponentStrategy type;
            // other strategy implementations are left alone.
            if (disposing)
            {
                (m_SldComponentStrategy as SldComponentStrategy)?.Dispose();
            }

            base.Dispose(disposing);
        }

        private protected override void NavigateCommandAction()
        {
            INavigable navigateObj = null;

            // The header text picks the target: control devices go to the feeder itself and the
            // electrical load goes to its associated load. Any other header passes null to
            // Navigate.
            if (NavigateHeader.Equals(ControlDevicesDisplayName, StringComparison.CurrentCulture))
            {
                navigateObj = m_FeederUl;
            }
            else if (NavigateHeader.Equals(ElectricalLoadDisplayName, StringComparison.CurrentCulture))
            {
                navigateObj = m_FeederUl.AssociatedLoad;
            }

            Navigate(navigateObj);
        }

        private string GetComment()
        {
            // A comment is returned only outside the main circuit view and when properties are
            // shown. The property key ends with the current UI culture's name, for example
            // SerializedCommenten-US for US English.
            return !m_IsFromMainCircuitView && m_ShowProperties
                ? Serializer.Instance?.Deserialize<string>(m_FeederUl?.GetProperty($"SerializedComment{System.Globalization.CultureInfo.CurrentUICulture}"))
                : string.Empty;
        }

        private string GetWarningMessage()
        {
            // This reads m_OutsideCalculationStatus, which is set only by InitLoadFeederStatus, so
            // that method must run before CreateSldComponents.
            return SldUtility.GetWarningMessage(m_CpdService?.TextProvider, m_OutsideCalculationStatus);
        }
    }
}
