/*
 * Chooses and builds the SLD drawing strategy for one IEC or UL load feeder. Callers set
 * SldVisibilityInputs, and optionally Comments and WarningMessage, before calling
 * GetSldComponentStrategy. Each public overload collects the load status, the saved calculation
 * result, the infeed settings and the SLD width from the cpd service. It wraps them in an
 * SldStrategyModel and a creator for that standard, then passes both to a private overload that
 * picks the concrete strategy by load type and, for IEC only, by switching technology.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.Strategy;

namespace Siemens.Dalrilin.CPD.SLD.Common.Helpers
{
    /// <summary>
    /// This is a helper class internal to SLD plugin, use to create an instance of SLD strategy.
    /// </summary>
    public class SldComponentStrategyHelper
    {
        /// <summary>
        /// May be null; both public overloads then return null instead of building a strategy.
        /// </summary>
        private readonly ICpdService m_CpdService;

        /// <summary>
        /// Gets comments of the SLD component.
        /// </summary>
        internal string Comments { get; set; }

        /// <summary>
        /// Gets warning message of the SLD component.
        /// </summary>
        internal string WarningMessage { get; set; }

        /// <summary>
        /// Gets or sets the Sld Visibility Input in Common Interfaces.
        /// </summary>
        internal ISldVisibilityInputs SldVisibilityInputs { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SldComponentStrategyHelper"/> class.
        /// </summary>
        /// <param name="cpdService">Object of cpd service.</param>
        public SldComponentStrategyHelper(ICpdService cpdService)
        {
            m_CpdService = cpdService;
        }

        /// <summary>
        /// Returns the SLD strategy instance on the basis of Load type.
        /// </summary>
        /// <param name="loadFeederIecModel">loadFeederIecModel</param>
        /// <returns>ISldComponentStrategy</returns>
        public ISldComponentStrategy GetSldComponentStrategy(LoadFeederIecModel loadFeederIecModel)
        {
            // The constructor does not set SldVisibilityInputs, so a caller that skips setting it
            // gets null here.
            if (loadFeederIecModel == null || m_CpdService == null || SldVisibilityInputs == null)
            {
                return null;
            }

            // When the data provider is missing, the status falls back to UnexpectedError instead
            // of throwing.
            LoadStatus loadStatus = m_CpdService.CpdDataProvider?.GetStatusForLoad(loadFeederIecModel.ElectricalLoad) ?? LoadStatus.UnexpectedError;
            CableDimensioningSavingResult savedCalculationResult = null;
            // Without a feeder, or without a data provider, the saved result stays null and the
            // model is built without it.
            if (loadFeederIecModel.Feeder != null)
            {
                savedCalculationResult = m_CpdService.CpdDataProvider?.GetCalculationResult(loadFeederIecModel.Feeder);
            }

            // Feeder may still be null at this point, and infeedModel is null when the provider or
            // its IEC infeed helper is missing.
            IInfeedIec infeedModel = m_CpdService.CpdDataProvider?.InfeedHelperIec?.GetInfeedSettings(loadFeederIecModel.Feeder);
            // FromReport gives 650 and a false FromCircuitView gives 350. Otherwise the width
            // follows the feeder: a soft starter gives 350 inside delta and 300 if not, star-delta
            // gives 350, reversing gives 300 and anything else gives 250.
            double sldWidth = SldUtility.GetSldWidth(loadFeederIecModel.Feeder, SldVisibilityInputs.FromCircuitView, SldVisibilityInputs.FromReport);

            SldStrategyModel sldStrategyModel = new SldStrategyModel(
                loadFeederIecModel,
                m_CpdService.TextProvider,
                loadStatus,
                savedCalculationResult,
                SldVisibilityInputs, Comments, WarningMessage);
            IecSldComponentCreator sldComponentCreator = new IecSldComponentCreator(
                m_CpdService,
                loadFeederIecModel,
                infeedModel,
                loadFeederIecModel.Group,
                sldWidth,
                SldVisibilityInputs.FromReport);
            // With no CpdFeeder the switching technology defaults to ClassicControls, so the
            // hybrid strategies are chosen only when the feeder itself reports Hybrid.
            return GetSldComponentStrategy(sldStrategyModel, sldComponentCreator, (sldStrategyModel.CpdFeeder?.SwitchingTechnology) ?? FeederSwitchingTechnology.ClassicControls, SldVisibilityInputs.FromLoadGroup);
        }

        /// <summary>
        /// Returns the SLD strategy instance on the basis of Load type.
        /// </summary>
        /// <param name="loadFeederUlModel">loadFeederUlModel</param>
        /// <returns>ISldComponentStrategy</returns>
        public ISldComponentStrategy GetSldComponentStrategy(LoadFeederUlModel loadFeederUlModel)
        {
            if (loadFeederUlModel == null || m_CpdService == null || SldVisibilityInputs == null)
            {
                return null;
            }

            LoadStatus loadStatus = m_CpdService.CpdDataProvider?.GetStatusForLoad(loadFeederUlModel.ElectricalLoad) ?? LoadStatus.UnexpectedError;
            CableDimensioningSavingResultUl savedCalculationResult = null;
            if (loadFeederUlModel.Feeder != null)
            {
                // Same as the IEC path, except that the result is the UL saving type.
                savedCalculationResult = m_CpdService.CpdDataProvider?.GetCalculationResult(loadFeederUlModel.Feeder);
            }

            IInfeedUl iInfeedModel = m_CpdService.CpdDataProvider?.InfeedHelperUl?.GetInfeedSettings(loadFeederUlModel.Feeder);
            double sldWidth = SldUtility.GetSldWidth(loadFeederUlModel.Feeder, SldVisibilityInputs.FromCircuitView, SldVisibilityInputs.FromReport);

            // Unlike the IEC model, the UL model gets no text provider.
            SldStrategyModel sldStrategyModel = new SldStrategyModel(loadFeederUlModel, loadStatus, savedCalculationResult, SldVisibilityInputs, Comments, WarningMessage);
            UlSldComponentCreator sldComponentCreator = new UlSldComponentCreator(
                m_CpdService,
                loadFeederUlModel,
                loadFeederUlModel.ElectricalLoad,
                iInfeedModel,
                loadFeederUlModel.Group,
                sldWidth,
                SldVisibilityInputs.FromReport);
            // UL feeders only ever get the soft starter or the direct online strategy; their
            // switching technology and FromLoadGroup are not consulted.
            return GetSldComponentStrategy(sldStrategyModel, sldComponentCreator);
        }

        #region Private method
        private ISldComponentStrategy GetSldComponentStrategy(
            SldStrategyModel sldStrategyModel,
            IecSldComponentCreator sldComponentCreator,
            FeederSwitchingTechnology switchingTechnology,
            bool isFromLoadGroup)
        {
            // Load type is checked before switching technology, so these five load types ignore
            // Hybrid. A null model or load gives a null type, which matches no case and falls
            // through.
            switch (sldStrategyModel?.ElectricalLoad?.LoadType)
            {
                case CpdElectricalLoadType.MotorSoftStarted:
                    return new SoftStarterSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService);
                case CpdElectricalLoadType.UserDefinedLoad:
                    // The user defined load and power supply strategies also receive that load's
                    // own configuration object alongside the load itself.
                    return new UserDefinedLoadSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService, sldStrategyModel.ElectricalLoad.UserDefinedLoad, sldStrategyModel.ElectricalLoad);
                case CpdElectricalLoadType.PowerSupply:
                    return new PowerSupplyLoadSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService, sldStrategyModel.ElectricalLoad.PowerSupply, sldStrategyModel.ElectricalLoad);
                case CpdElectricalLoadType.MotorSinamicsControlled:
                    return new MotionControlledLoadSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService, sldStrategyModel.ElectricalLoad);
                case CpdElectricalLoadType.PowerSocket:
                    return new PowerSocketLoadSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService, sldStrategyModel.ElectricalLoad);
            }

            // Every other load type, including a null one, draws as a motor starter when the
            // feeder is Hybrid and as direct online otherwise.
            return switchingTechnology == FeederSwitchingTechnology.Hybrid ?
                GetHybridSldComponentStrategy(sldStrategyModel, sldComponentCreator, isFromLoadGroup) : new DirectOnlineSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService);
        }

        private ISldComponentStrategy GetSldComponentStrategy(SldStrategyModel sldStrategyModel, ISldComponentCreator sldComponentCreator)
        {
            // A null model or load is not soft started, so it gets the direct online strategy.
            if (sldStrategyModel?.ElectricalLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                return new SoftStarterSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService);
            }

            return new DirectOnlineSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService);
        }

        private SldComponentStrategy GetHybridSldComponentStrategy(SldStrategyModel sldStrategyModel, ISldComponentCreator sldComponentCreator, bool isFromLoadGroup)
        {
            // isFromLoadGroup comes from SldVisibilityInputs.FromLoadGroup, so the same hybrid
            // feeder is drawn as a group starter inside a load group and as a single starter
            // elsewhere.
            return isFromLoadGroup ? new MotorStarterGroupSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService) : new MotorStarterSldComponentStrategy(sldStrategyModel, sldComponentCreator, m_CpdService);
        }
        #endregion
    }
}
