/*
 * Builds the single-line-diagram parts for a power-supply load. The constructor first gets the
 * feeder's calculation result and has the component creator build the power-supply view model at
 * the breaker's left position with that result. Then it sets the width and runs the base parts, a
 * phase symbol for single-phase loads, and the inside-cabinet parts. That view model serves
 * directly as the load symbol, so no LoadFactory is involved. The warning placement depends on the
 * load location, which is fixed at InsideCabinet.
 */
using System.Windows;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.PowerSupplyLoad.ViewModel;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    internal class PowerSupplyLoadSldComponentStrategy : SldComponentStrategy
    {
        private readonly PowerSupplyLoadBaseViewModel m_PowerSupplyLoadViewModel;
        /// <summary>
        /// This is readonly and set only here, so every instance uses InsideCabinet.
        /// </summary>
        private readonly LoadLocation m_LoadLocation = LoadLocation.InsideCabinet;
        private readonly ICpdElectricalLoad m_ElectricalLoad;

        public PowerSupplyLoadSldComponentStrategy(SldStrategyModel sldStrategyModel,
            IecSldComponentCreator iecSldldComponentCreator, ICpdService cpdService, PowerSupplyLoadModel powerSupplyLoadModel, ICpdElectricalLoad electricalLoad) : base(
            sldStrategyModel, iecSldldComponentCreator, cpdService)
        {
            // This runs before the null check below, so it skips the lookup itself when the model
            // is null.
            var cpdDimensioningResult = m_SldStrategyModel == null ? null : cpdService?.CpdDataProvider?.GetCalculationResult((IFeederIec)m_SldStrategyModel.CpdFeeder);

            m_ElectricalLoad = electricalLoad;
            if (m_SldStrategyModel != null)
            {
                // The view model uses m_CbLeft as the base constructor left it, before Width is
                // set. Only the IEC view model subtype then receives short-circuit values; any
                // other subtype skips that step through the as-cast.
                m_PowerSupplyLoadViewModel = iecSldldComponentCreator.GetPowerSupplyLoad(m_CbLeft, cpdDimensioningResult);

                (m_PowerSupplyLoadViewModel as PowerSupplyLoadIecViewModel)?.AddShortCircuitValues(m_ShowProperties);
                
                Width = SldUtility.GetSldWidth(m_SldStrategyModel.CpdFeeder, m_IsFromMainCircuitView, m_IsFromReport);

                CreatePowerSupplyLoadSldComponents();
            }
        }

        private void CreatePowerSupplyLoadSldComponents()
        {
            CreateSldComponents();

            if (LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad))
            {
                // If the load is null, the phase falls back to the default Phase value.
                AddPhaseSymbol(m_IsFromMainCircuitView, m_ElectricalLoad?.Phase ?? default(Phase));
            }

            CreateInsideCabinetComponents();
        }

        private void CreateInsideCabinetComponents()
        {
            // Pole is read without a null check, so a null load throws here.
            var electricalLoadPoles = m_ElectricalLoad.Pole;
            // The prebuilt power-supply view model is passed as the load symbol.
            AddInsideCabinetComponents(electricalLoadPoles, m_PowerSupplyLoadViewModel);
        }

        public override void AddCableCrossSectionWarning(SldViewModelBase cableInsideCabinet)
        {
            if (CanAddCableCrossSectionWarning())
            {
                var warningLeft = m_CbLeft + SldConstants.LengthIndicatorWidth * Constants.Const_Two;
                // For an outside-cabinet load the warning aligns with the cable output; for an
                // inside-cabinet load it sits 35 units higher.
                var warningTop = m_LoadLocation == LoadLocation.OutsideCabinet ? cableInsideCabinet.ConnectionPointOutput.Y : cableInsideCabinet.ConnectionPointOutput.Y - 35;
                var warning = GetWarningView(warningLeft, warningTop);
                Components.Add(warning);
            }
        }
    }
}
