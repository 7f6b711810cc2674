/*
 * Keeps UL load and feeder status consistent after graph changes and infeed settings edits.
 * OnChange marks each newly created load feeder group as Failed unless its current status is None
 * or Ok and its load passes the validator. The constructor subscribes to the infeed helper's
 * settings event. When an infeed's electrical net changes, the handler pushes the new net into the
 * affected load. If the voltage changed (for soft-started motors, also the frequency), it adjusts
 * or clears the load's ratings, saves the load, and may post a warning that navigates to the load
 * device. Three load kinds are handled: directly switched motors, soft-started motors, and
 * user-defined loads sent as ElectricalLoadUlModel.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using System;
using System.Diagnostics;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public class TransactionValidationHandlerUl
    {
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironment;
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly ILoadDataProviderUl m_LoadDataProvider;
        private readonly ILoadUlValidator m_LoadUlValidator;
        private readonly CommonInterfaces.IGraphHelper m_GraphHelper;

        /// <summary>
        /// The infeed helper is not stored; it is needed only to subscribe to its event, so a null
        /// helper is rejected before subscribing.
        /// </summary>
        public TransactionValidationHandlerUl(ICpdMainCircuitEnvironmentUl mainCircuitEnvironment, IStatusCalculationService statusCalculationService, ILoadDataProviderUl loadDataProvider, ILoadUlValidator loadUlValidator, IInfeedUlHelper infeedHelper/*used to register for events*/, CommonInterfaces.IGraphHelper graphHelper)
        {
            ArgumentValidator.AssertNotNull(() => infeedHelper);

            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_StatusCalculationService = statusCalculationService;
            m_LoadDataProvider = loadDataProvider;
            m_LoadUlValidator = loadUlValidator;
            m_GraphHelper = graphHelper;
            // From here on, this handler reacts to every settings change the helper raises.
            infeedHelper.InfeedSettingsChanged += OnInfeedSettingsChanged;
        }

        public void OnChange(IGraph graph, GraphChangeSet changes)
        {
            var sw = Stopwatch.StartNew();
            ValidateCreatedLoadFeederGroups(changes);
            sw.Stop();

            CPDLogger.Debug($"{nameof(TransactionValidationHandlerUl)} took {sw.Elapsed}");
        }

        private void ValidateCreatedLoadFeederGroups(GraphChangeSet changes)
        {
            foreach (var loadFeederGroup in m_GraphHelper.GetLoadFeederCreatedGroupChanges<UL>(changes))
            {
                // Groups without a feeder are skipped, since results are written per feeder.
                var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
                if (feeder != null)
                {
                    var load = m_MainCircuitEnvironment.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
                    var status = m_StatusCalculationService.GetStatus(loadFeederGroup);
                    // A group keeps its status only when the status is None or Ok and the load
                    // validates as Ok. For example, a Warning status, or an Ok status with a load
                    // that fails validation, both end in Failed.
                    if (status == CalculationResultType.None || status == CalculationResultType.Ok)
                    {
                        // With no validator the comparison is false, so the group is marked
                        // Failed.
                        if (m_LoadUlValidator?.Validate(load) == LoadStatus.Ok)
                        {
                            continue;
                        }
                    }

                    m_MainCircuitEnvironment.UpdateResult(feeder, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);
                }
            }
        }

        private void OnInfeedSettingsChanged(object sender, SettingsChangedEventArgs<IInfeedUl> args)
        {
            // Feeders are dispatched by the load type of their associated load. Feeders with other
            // load types, and senders of other types, are ignored.
            if (sender is IFeederUl feeder)
            {
                if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorDirectlySwitched)
                {
                    HandleInfeedSettingsChangesForElectricalLoad(args.GraphAccessor, feeder, args);
                }
                else if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted)
                {
                    HandleInfeedSettingsChangesForSoftStarterLoad(args.GraphAccessor, feeder, args);
                }
            }
            else if (sender is ElectricalLoadUlModel userDefinedLoad)
            {
                HandleInfeedSettingsChangesForUserDefinedLoad(args.GraphAccessor, userDefinedLoad, args);
            }
        }

        private void HandleInfeedSettingsChangesForElectricalLoad(IGraph graph, IFeederUl feeder, SettingsChangedEventArgs<IInfeedUl> args)
        {
            // The load is read from the feeder's group through the circuit environment.
            // User-defined loads are skipped here and left to the user-defined handler.
            var electricalLoad = m_MainCircuitEnvironment
                .GetElectricalLoads(feeder.LoadFeederGroup)
                .FirstOrDefault() as ElectricalLoadUlModel;

            if (electricalLoad != null && !electricalLoad.IsUserDefinedLoad)
            {
                // The new net is set on the load even when the voltage stays the same, but the
                // load is saved below only when the voltage changed.
                electricalLoad.ElectricalNet = args.NewSettings.ElectricalNet;
                if (args.OldSettings.ElectricalNet.NominalVoltage != args.NewSettings.ElectricalNet.NominalVoltage)
                {
                    var mainVoltage = args.NewSettings.ElectricalNet.NominalVoltage;
                    // The load's horsepower is checked against the powers listed for the new
                    // voltage.
                    var arrayPowerList = UlConstants.GetPowersFromVoltage(mainVoltage).ToList();
                    var powerHorsePower = LoadHelpers.GetPowerInHorsePower(electricalLoad);
                    var warning = false;
                    // A horsepower missing from the new voltage's list clears power, both
                    // currents, efficiency and power factor, and raises a warning. A horsepower
                    // that appears in the list keeps its power, and FLA and FLC are looked up for
                    // that power at the new voltage.
                    if (!arrayPowerList.Contains(powerHorsePower))
                    {
                        electricalLoad.Power = 0.As(Cyravex.Shared.Units.Unit.HorsePower);
                        electricalLoad.CurrentFla = 0.As(Cyravex.Shared.Units.Unit.Ampere);
                        electricalLoad.CurrentFlc = 0.As(Cyravex.Shared.Units.Unit.Ampere);
                        electricalLoad.EfficiencyFactor = 0;
                        electricalLoad.PowerFactor = 0;
                        warning = true;
                    }
                    else
                    {
                        electricalLoad.CurrentFla = UlConstants.GetDefaultFlaCurrentFromPowerAndVoltage(powerHorsePower, mainVoltage).As(Cyravex.Shared.Units.Unit.Ampere);
                        electricalLoad.CurrentFlc = UlConstants.GetFlcCurrentFromPowerAndVoltage(powerHorsePower, mainVoltage).As(Cyravex.Shared.Units.Unit.Ampere);
                    }

                    // The load is saved in both branches; only the cleared case also posts a
                    // warning.
                    var loadDevice = graph.GetDevice(electricalLoad.DeviceId);
                    m_LoadDataProvider.SaveElectricalLoad(loadDevice, electricalLoad);
                    if (warning)
                    {
                        var status = new DeviceStatusResult(
                            "LoadGlobalSettingsChangedWarningTitle",
                            "LoadGlobalSettingsChangedWarningMessage",
                            CalculationResultType.Warning);
                        // The warning's navigation callback leads to the load device whose values
                        // were cleared.
                        status.NavigationCallback = navigationService => navigationService.Navigate(loadDevice);
                        // All three handlers post their warning under the same status id,
                        // Constants.InfeedSettingsVoltageChangedStatusId.
                        m_StatusCalculationService.UpdateResult(loadDevice, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
                    }
                }
            }
        }

        private void HandleInfeedSettingsChangesForSoftStarterLoad(IGraph graph, IFeederUl feeder, SettingsChangedEventArgs<IInfeedUl> args)
        {
            // The soft-started load is taken directly from the feeder rather than looked up
            // through its group.
            var electricalLoad = feeder.AssociatedLoad as ElectricalLoadUlModel;

            if (electricalLoad != null)
            {
                electricalLoad.ElectricalNet = args.NewSettings.ElectricalNet;

                // Unlike the directly switched case, a change of frequency alone also clears the
                // load.
                if (!args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage)
                    || !args.OldSettings.ElectricalNet.Frequency.Equals(args.NewSettings.ElectricalNet.Frequency))
                {
                    // Power is reset in watts here, not in horsepower as in the directly switched
                    // handler.
                    electricalLoad.Power = Cyravex.Shared.Units.ValueWithUnit.Create(0, Cyravex.Shared.Units.Unit.Watt);
                    electricalLoad.CurrentFla = Cyravex.Shared.Units.ValueWithUnit.Create(0, Cyravex.Shared.Units.Unit.Ampere);
                    electricalLoad.CurrentFlc = Cyravex.Shared.Units.ValueWithUnit.Create(0, Cyravex.Shared.Units.Unit.Ampere);
                    // Which simulated motor rating is cleared depends on the selection mode: rated
                    // current when auto-selection is by rated current, rated power otherwise.
                    if (electricalLoad.StsSimulationState.MotorState.IsAutoSelectionWrtRatedCurrent)
                    {
                        electricalLoad.StsSimulationState.MotorState.RatedCurrent = 0;
                    }
                    else
                    {
                        electricalLoad.StsSimulationState.MotorState.RatedPower = 0;
                    }

                    var loadDevice = graph.GetDevice(electricalLoad.DeviceId);
                    m_LoadDataProvider.SaveElectricalLoad(loadDevice, electricalLoad);
                    // A warning is posted on every voltage or frequency change, since the values
                    // above are always cleared.
                    var status = new DeviceStatusResult(
                        "LoadGlobalSettingsChangedWarningTitle",
                        "LoadGlobalSettingsChangedWarningMessage",
                        CalculationResultType.Warning) { NavigationCallback = navigationService => navigationService.Navigate(loadDevice) };
                    m_StatusCalculationService.UpdateResult(loadDevice, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
                }
            }
        }

        private void HandleInfeedSettingsChangesForUserDefinedLoad(IGraph graph, ElectricalLoadUlModel electricalLoad, SettingsChangedEventArgs<IInfeedUl> args)
        {
            if (electricalLoad != null)
            {
                electricalLoad.ElectricalNet = args.NewSettings.ElectricalNet;

                // For user-defined loads only a voltage change matters, and only FLA is cleared;
                // power and the other values are kept.
                if (!args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage))
                {
                    var loadDevice = graph.GetDevice(electricalLoad.DeviceId);
                    electricalLoad.CurrentFla = 0.As(Cyravex.Shared.Units.Unit.Ampere);
                    m_LoadDataProvider.SaveElectricalLoad(loadDevice, electricalLoad);
                    var status = new DeviceStatusResult(
                        "LoadGlobalSettingsChangedWarningTitle",
                        "LoadGlobalSettingsChangedWarningMessage",
                        CalculationResultType.Warning)
                    {
                        NavigationCallback = navigationService => navigationService.Navigate(loadDevice)
                    };
                    m_StatusCalculationService.UpdateResult(loadDevice, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
                }
            }
        }
    }
}
