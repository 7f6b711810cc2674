/*
 * Builds the IEC single-line diagram for a load feeder whose electrical load is user-defined. It
 * picks one of two component strategies, depending on whether the load counts as a drive. The
 * constructor unpacks the feeder, group and load from the model and decides the drive flag. Only
 * then does it run status initialisation and component creation, both of which read that flag.
 * Drive loads also pull a load status and a cable-dimensioning calculation result from the data
 * provider and enable the info popup; other loads skip both.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.Strategy;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Linq;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels
{
    internal class SingleLineDiagramUserLoadIecViewModel : SingleLineDiagramBaseViewModel
    {
        /// <summary>
        /// May be null when the model has no feeder; this override is how the base view model
        /// reaches the feeder.
        /// </summary>
        public override ICpdFeeder Feeder => m_FeederIec;
        private readonly LoadFeederIecModel m_LoadFeederIecModel;
        private readonly IFeederIec? m_FeederIec;
        private readonly IElectricalLoadIec? m_ElectricalLoadIec;
        private readonly UserDefinedLoadModel? m_UserDefinedLoadIec;
        private readonly CableDimensioningSavingResult? m_CalculationResult;
        private readonly bool m_IsUserDefinedLoadVfd;

        public SingleLineDiagramUserLoadIecViewModel(LoadFeederIecModel loadFeederModel, ICpdService? cpdService, bool showProperties, bool showInsideOutsideText)
            : base(cpdService!, showProperties, showInsideOutsideText, loadFeederModel?.LoadFeederName, false, null, ElectricalStandard.Iec)
        {
            m_LoadFeederIecModel = loadFeederModel;
            m_FeederIec = m_LoadFeederIecModel?.Feeder;
            LoadFeederGroup = m_LoadFeederIecModel?.Group;
            m_ElectricalLoadIec = m_LoadFeederIecModel?.ElectricalLoad;
            m_UserDefinedLoadIec = m_ElectricalLoadIec?.UserDefinedLoad;

            // The null-conditional chain above turns any missing link (model, load or user-defined
            // load) into null here. In that case nothing below runs and the diagram stays empty.
            if (m_UserDefinedLoadIec is not null)
            {
                // Must be set before InitLoadFeederStatus and CreateSldComponents, because both
                // branch on it.
                m_IsUserDefinedLoadVfd = IsUserDefinedLoadVfd();
                m_CalculationResult = m_IsUserDefinedLoadVfd ? m_CpdService?.CpdDataProvider?.GetCalculationResult(m_FeederIec) : null;
                // Width is assigned before CreateSldComponents because the component creator
                // receives the current Width. Drive loads keep this width, while non-drive loads
                // replace it with the strategy's width. The height set here is later overwritten
                // by the strategy's canvas height.
                Width = SldConstants.DirectStarterWidth;
                Height = SldUtility.GetSldHeightForUserDefinedLoad(m_ElectricalLoadIec.LoadLocation);
                SetScaleTransform(SystemParameters.PrimaryScreenHeight);
                InitLoadFeederStatus();
                CreateSldComponents();
                NavigateHeader = ElectricalLoadDisplayName;
            }
        }

        private protected override void NavigateCommandAction() => Navigate(m_ElectricalLoadIec);

        protected override void OnInfoButtonClick()
        {
            // For non-drive loads the click does nothing: no content is built and the base handler
            // is not called.
            if (m_IsUserDefinedLoadVfd)
            {
                m_Content = new InformationIecViewModel(m_FeederIec, m_CpdService);
                base.OnInfoButtonClick();
            }
        }

        protected sealed override void InitLoadFeederStatus()
        {
            // Without a data provider, or for non-drive loads, LoadStatus, the inside/outside
            // statuses and cable-property visibility keep whatever values the base gave them.
            if (m_CpdService?.CpdDataProvider != null && m_IsUserDefinedLoadVfd)
            {
                LoadStatus = m_CpdService.CpdDataProvider.GetStatusForLoad(m_FeederIec?.AssociatedLoad);
                if (m_CalculationResult is not null)
                {
                    m_OutsideCalculationStatus = m_CalculationResult.OutsideCalculationStatus;
                    m_InsideCalculationStatus = m_CalculationResult.InsideCalculationStatus;
                }
                m_ShowCableProperties = m_ShowProperties;
            }
        }

        protected sealed override void CreateSldComponents()
        {
            if (m_UserDefinedLoadIec is not null)
            {
                // The drive strategy is built from a full SldStrategyModel; the other strategy
                // takes only the load, the creator and the inside/outside text flag.
                ISldComponentStrategy userLoadStrategy = m_IsUserDefinedLoadVfd ? GetUserDefinedLoadVfdComponentStrategy() : GetUserDefinedLoadComponentStrategy();
                if (!m_IsUserDefinedLoadVfd)
                {
                    Width = userLoadStrategy.Width;
                }
                Height = userLoadStrategy.CanvasHeight;
                userLoadStrategy.Components.ToList().ForEach(ComponentCollection.Add);
                userLoadStrategy.Connections.ToList().ForEach(ConnectionCollection.Add);
                SeparationViewModel = userLoadStrategy.SeparationViewModel;
                SeparatorPositionTop = SeparationViewModel.Top;
            }
        }

        /// <summary>
        /// Whether a graph change affects this diagram is decided by the shared base check against
        /// the feeder's control-device group, which is null when there is no feeder.
        /// </summary>
        protected override bool CanUpdateSld(GraphChangeSet changes) => CanUpdateSld(changes, m_FeederIec?.ControlDevicesGroup);

        /// <summary>
        /// True only for the drive kind of load (AC3_VFD), and only when short-circuit protection is
        /// not an external fuse; a missing config gives a null type and so counts as a drive.
        /// </summary>
        private bool IsUserDefinedLoadVfd()
        {
            // The null-forgiving access relies on this method being called only after the
            // constructor has confirmed the user-defined load exists.
            if (m_UserDefinedLoadIec!.KindOfLoad == KindOfLoad.AC3_VFD)
            {
                ShortCircuitProtectionDeviceType? deviceType = m_FeederIec?.UserDefinedConfig?.ShortCircuitProtectionDeviceType;
                return deviceType != ShortCircuitProtectionDeviceType.ExternalFuse;
            }
            return false;
        }

        private ISldComponentStrategy GetUserDefinedLoadComponentStrategy()
        {
            // Reached only when the model is non-null, since the constructor bails out otherwise,
            // so the direct Feeder access does not hit a null model.
            IecSldComponentCreator sldCreator = new(m_CpdService, m_LoadFeederIecModel, m_CpdService?.CpdDataProvider?.InfeedHelperIec.GetInfeedSettings(m_LoadFeederIecModel.Feeder), LoadFeederGroup, Width, m_IsFromReport);
            return new UserDefinedLoadSldComponentStrategy(m_UserDefinedLoadIec!, sldCreator, m_ElectricalLoadIec, m_ShowInsideOutsideText);
        }

        private ISldComponentStrategy GetUserDefinedLoadVfdComponentStrategy()
        {
            // Status here is looked up for the electrical load itself, whereas
            // InitLoadFeederStatus uses the feeder's associated load. The calculation result is
            // fetched from the provider again instead of reusing m_CalculationResult.
            LoadStatus loadStatus = m_CpdService!.CpdDataProvider!.GetStatusForLoad(m_ElectricalLoadIec);
            SldVisibilityInputs sldVisible = new()
            {
                ShowProperties = m_ShowProperties, ShowInsideOutsideText = m_ShowInsideOutsideText, FromCircuitView = m_IsFromMainCircuitView
            };
            SldStrategyModel? sldStrategyModel = new(m_LoadFeederIecModel, m_CpdService?.TextProvider, loadStatus, m_CpdService?.CpdDataProvider!.GetCalculationResult(m_FeederIec), sldVisible, null, null);
            IecSldComponentCreator sldCreator = new(m_CpdService, m_LoadFeederIecModel, m_CpdService?.CpdDataProvider!.InfeedHelperIec.GetInfeedSettings(m_FeederIec), LoadFeederGroup, Width, m_IsFromReport);
            return new UserDefinedLoadSldComponentStrategy(sldStrategyModel, sldCreator, m_CpdService, m_UserDefinedLoadIec!, m_ElectricalLoadIec);
        }
    }
}
