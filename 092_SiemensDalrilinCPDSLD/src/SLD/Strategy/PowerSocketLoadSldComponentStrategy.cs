/*
 * Builds the single-line-diagram parts for a power-socket load, with the electrical load passed in
 * separately from the strategy model. When a model is present, the constructor sets the width and
 * runs the base parts, adds a phase symbol for single-phase loads, and then builds the load symbol
 * through LoadFactory. That symbol and the load's poles go to AddInsideCabinetComponents.
 * Short-circuit currents appear on the symbol only when properties are shown and the load status
 * is Ok. The cross-section warning is placed relative to the breaker and the inside cable.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Cyravex.Shared.Units;


namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    internal class PowerSocketLoadSldComponentStrategy : SldComponentStrategy
    {
        private readonly ICpdElectricalLoad m_ElectricalLoad;

        public PowerSocketLoadSldComponentStrategy(SldStrategyModel sldStrategyModel,
            IecSldComponentCreator iecSldComponentCreator, ICpdService cpdService, ICpdElectricalLoad electricalLoad) : base(sldStrategyModel,
            iecSldComponentCreator, cpdService)
        {
            m_ElectricalLoad = electricalLoad;
            if (m_SldStrategyModel != null)
            {
                Width = SldUtility.GetSldWidth(m_SldStrategyModel.CpdFeeder, m_IsFromMainCircuitView, m_IsFromReport);
                CreatePowerSocketLoadSldComponents();
            }
        }

        private void CreatePowerSocketLoadSldComponents()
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
            // Unlike the phase lookup above, this reads Pole without a null check, so the load
            // must be non-null here.
            var electricalLoadPoles = m_ElectricalLoad.Pole;
            var loadFactory = new LoadFactory(m_CpdService);
            var loadSymbol = loadFactory.GetLoadSymbol(m_ElectricalLoad,
                AddShortCircuitValuesToLoadProperties(), false,
                0, 0
            );

            AddInsideCabinetComponents(electricalLoadPoles, loadSymbol);
        }

        private List<string> AddShortCircuitValuesToLoadProperties()
        {
            var propertyStrings = new List<string>();

            // The direct cast requires m_Feeder to be an IFeederIec or null; any other feeder type
            // makes the cast throw InvalidCastException.
            var cpdDimensioningResult = m_CpdService.CpdDataProvider?.GetCalculationResult((IFeederIec)m_Feeder);

            // This adds a load-status condition that the motor-starter version does not have, so a
            // load whose status is not Ok gets no current lines.
            if (cpdDimensioningResult != null &&
                m_ShowProperties && m_LoadStatus == LoadStatus.Ok)
            {
                var ikmin = TryGetValueOrNoValueText(cpdDimensioningResult.Ikmin, Unit.Ampere);
                var ikmax = TryGetValueOrNoValueText(cpdDimensioningResult.Ikmax, Unit.Ampere);

                if (ikmax != null && ikmin != null)
                {
                    // Only a one-plus-neutral load gets the Ik1max label; any other pole setting,
                    // or a missing associated load, gets Ik3max, while the minimum is always
                    // labelled Ik1min.
                    var label = m_Feeder.AssociatedLoad?.Pole == Poles.OnePlusNeutral ? Strings.Ik1max : Strings.Ik3max;
                    propertyStrings.Add(Strings.Ik1min + " = " + ikmin);
                    propertyStrings.Add(label + " = " + ikmax);
                }
            }

            return propertyStrings;
        }

        public override void AddCableCrossSectionWarning(SldViewModelBase cableInsideCabinet)
        {
            if (CanAddCableCrossSectionWarning())
            {
                // The warning sits two length-indicator widths to the right of the breaker's left
                // edge and 35 units above the inside cable's output; for example, an output Y of
                // 300 gives a top of 265.
                var warningLeft = m_CbLeft + SldConstants.LengthIndicatorWidth * Constants.Const_Two;
                var warningTop = cableInsideCabinet.ConnectionPointOutput.Y - 35;
                var warning = GetWarningView(warningLeft, warningTop);
                Components.Add(warning);
            }
        }
    }
}
