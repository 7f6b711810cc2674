/*
 * Configures a direct-on-line UL feeder. Parameters from the feeder, its load and its infeed
 * become selector input, the injected IUlDeviceSelector returns candidate feeders, and the first
 * result is turned into devices in the project graph. Device creation runs inside one plugin
 * command that deletes the old devices, creates the new ones, writes connection-type warnings,
 * copies the chosen mastertable data into the feeder, saves and sets the calculation status. An
 * empty selection still runs that command, which leaves no devices and a Failed status.
 * SelectDevices fills m_FilterLog, and Calculate hands it to the results view.
 */
#pragma warning disable SA1402

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder;
    using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
    using Cyravex.Shared.Units;
    using Siemens.Dalrilin.CableDimensioning.Common;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Attributes;
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
    using Siemens.Dalrilin.CPD.Common.Models;
    using Siemens.Dalrilin.CPD.DeviceSelection;
    using Siemens.Dalrilin.CPD.DeviceSelection.Base;
    using Siemens.Dalrilin.CPD.DeviceSelection.Common;
    using Siemens.Dalrilin.CPD.DeviceSelection.Interfaces;
    using Siemens.Dalrilin.CPD.DeviceSelection.SerializeModels;
    using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
    using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.Common;
    using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
    using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;
    using Siemens.Dalrilin.PmdDataLib.Common;

    public class FeederUlConfigureViewModel : FeederUlConfigureBaseViewModel<UlDeviceSelectorResult>
    {
        /// <summary>
        /// FeederUlContainerViewModel sets this to a UlBaseDOlFilter.
        /// </summary>
        private readonly IUlDeviceSelector m_UlDeviceSelector;

        private readonly IFeederDevicesCreatorUl m_UlFeederDevicesCreator;

        public FeederUlConfigureViewModel(FeederViewModelArgs args, IUlDeviceSelector ulDeviceSelector)
            : base(args)
        {
            // Taken from the Ul block of the args, which the UL module fills.
            m_UlFeederDevicesCreator = args?.Cpd.Ul.FeederDevicesCreator;
            m_UlDeviceSelector = ulDeviceSelector;

            // Runs last, so both fields above are already set when it executes.
            Update();
        }

        /// <summary>
        /// Returns a new two-item array on each read; only direct and soft-starter start types are
        /// offered.
        /// </summary>
        public static IEnumerable<StartType> AvailableStartTypes
        {
            get
            {
                return new[]
                {
                    StartType.Direct,
                    StartType.SoftStarter,
                };
            }
        }

        [ShouldTriggerSave]
        public StartType SelectedStartType
        {
            get
            {
                return FeederUl.StartType;
            }

            // The value goes straight into the feeder model. The change is announced first and
            // then reported as relevant to device selection.
            set
            {
                FeederUl.StartType = value;

                OnPropertyChanged();
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        /// <summary>
        /// Evaluated once per instance, during construction.
        /// </summary>
        public bool UseOldDeviceSelection { get; } = Utility.HasCommandLineArg("-UseOldDeviceSelection", true, true);

        /// <summary>
        /// Only the first result becomes the chosen feeder. A null or empty list gives null, which
        /// records a no-result click when statistics exist and still passes through CreateDevices,
        /// so the old devices are removed. ShowResults receives the full list as well as the chosen
        /// entry.
        /// </summary>
        protected override void Calculate()
        {
            IReadOnlyList<UlDeviceSelectorResult> results = SelectDevices();
            UlDeviceSelectorResult ulDeviceSelectorResult = results?.FirstOrDefault();

            if (ulDeviceSelectorResult == null)
            {
                m_Statistics?.RecordClickedCalculateNoResult(FeederUl, ElectricalLoad, Infeed);
            }

            CreateDevices(ulDeviceSelectorResult);

            CalculationAndResultsViewModel.ShowResults(results, ulDeviceSelectorResult, Feeder, m_FilterLog);
        }

        /// <summary>
        /// A null choice is ignored, so the devices already in the graph stay.
        /// </summary>
        protected override void OnDifferentStarterSelected(UlDeviceSelectorResult result)
        {
            if (result != null)
            {
                CreateDevices(result);
            }
        }

        private void CreateDevices(UlDeviceSelectorResult ulDeviceSelectorResult)
        {
            // The work runs in a delegate command named CpdDevicesCreated, executed at once with a
            // null parameter. The command supplies the graph that every edit below goes to.
            m_PluginCommandFactory.CreateDelegateCommand(
                (graph, param) =>
                {
                    // Old devices are always removed first, which also sets the status to Failed;
                    // only the success branch below raises it to Ok.
                    DeleteDevices(graph);

                    if (ulDeviceSelectorResult != null)
                    {
                        m_UlFeederDevicesCreator.CreateDevices(FeederUl, Infeed, ulDeviceSelectorResult, graph);

                        // Calculate warnings for some filters, and create property entries by the warnings.
                        DetermineWarningsForFilters(ulDeviceSelectorResult, graph);
                        ShowWarningsOnFilters();

                        // UpdateFeeder runs before Save, so the mastertable element, fuse and
                        // ratings are set on the feeder before Save is called.
                        UpdateFeeder(ulDeviceSelectorResult, graph);
                        Save(graph);

                        m_Services.Backend.StatusCalculationService.UpdateResult(m_ControlDevicesGroup, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Ok);
                    }
                    else
                    {
                        // Failed is set again here, and an accessories device left in the group is
                        // removed because no feeder was selected.
                        m_Services.Backend.StatusCalculationService.UpdateResult(m_ControlDevicesGroup, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);

                        // Check if there is an accessories device in the graph. If so, it should be deleted.
                        RemoveAccessoriesDevice(graph);
                    }
                },
                "CpdDevicesCreated").Execute(null);
        }

        /// <summary>
        /// Serializes the result first, then takes the fuse, short-circuit rating and initial
        /// configuration from the chosen mastertable element.
        /// </summary>
        private void UpdateFeeder(UlDeviceSelectorResult ulResult, IGraph graph)
        {
            SerializeResultToFeeder(ulResult, graph);

            FeederUl.MastertableElement = ulResult.Feeder;
            FeederUl.Fuse = new FuseUlModel
            {
                FuseCurrent = FeederUl.MastertableElement.FuseRatedCurrent.As(Unit.Ampere),
                FuseOperatingClass = FeederUl.MastertableElement.FuseOperatingClass.ToString(),
            };

            // The mastertable rating is scaled by 1000 into amperes, so a value of 65 becomes
            // 65000 A. InitialFeederConfiguration below stores the unscaled value.
            FeederUl.LoadFeederShortCircuitCurrentRating = ValueWithUnit.Create(FeederUl.MastertableElement.ShortCircuitCurrentRating * 1000, Unit.Ampere);

            FeederUl.InitialFeederConfiguration = new InitialFeederConfiguration
            {
                CoordinationType = FeederUl.MastertableElement.CoordinationType,
                OverloadRangeUpper = ulResult.OverloadSettingUpperCurrent,
                OverloadRangeLower = ulResult.OverloadSettingLowerCurrent,
                LoadFeederShortCircuitCurrentRating = FeederUl.MastertableElement.ShortCircuitCurrentRating,
            };
        }

        private void SerializeResultToFeeder(UlDeviceSelectorResult ulResult, IGraph graph)
        {
            SerializableUlMasterTableData.Serialize(FeederUl, ulResult, ulResult.Feeder, graph);
        }

        /// <summary>
        /// Only the first device that passes the accessories check is removed; a group without one
        /// is left unchanged.
        /// </summary>
        private void RemoveAccessoriesDevice(IGraph graph)
        {
            var device = FeederUl.LoadFeederGroup.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);
            if (device != null)
            {
                graph.Remove(new[] { device });
            }
        }

        /// <summary>
        /// Builds the selector input in fixed units: frequency as whole hertz, IkMax as whole
        /// kiloamperes and cabinet air temperature as whole degrees Celsius. Any coordination type
        /// other than CoordType1 is sent as CoordType2, and any control voltage type other than Ac
        /// is sent as DC.
        /// </summary>
        protected override IReadOnlyList<UlDeviceSelectorResult> SelectDevices()
        {
            var ulDeviceSelectorInputArgs = new UlDeviceSelectorInputArgs
            {
                StartType = FeederUl.StartType,
                UlMainCircuitVoltage = Infeed.ElectricalNet.NominalVoltage,
                Frequency = Infeed.ElectricalNet.Frequency.GetInt(Unit.Hertz),
                UlConstructionType = FeederUl.ConstructionType,
                Power = ElectricalLoad.Power.AsDouble(),
                CurrentFlc = ElectricalLoad.CurrentFlc.AsDouble(),
                CurrentFla = ElectricalLoad.CurrentFla.AsDouble(),
                ServiceFactor = ElectricalLoad.ServiceFactor,
                CoordinationType = FeederUl.CoordinationType == CpdCoordinationType.CoordType1 ? CpdCoordinationType.CoordType1 : CpdCoordinationType.CoordType2,
                ShortCircuitCurrentRating = Infeed.IkMax.GetInt(Unit.KiloAmpere),
                OverloadProtection = FeederUl.OverloadProtection,
                ControlCircuitVoltage = SelectedControlSupplyVoltage,
                ControlCircuitVoltageType = FeederUl.ControlSupplyVoltage.VoltageType == VoltageType.Ac ? ControlSupplyVoltageType.AC : ControlSupplyVoltageType.DC,
                ConnectionType = FeederUl.ConnectionType,
                TemperatureInsidePanel = FeederUl.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade),
            };

            m_FilterLog = new DeviceFilterLog(PmdProductGroup.PmdMasterTableUl, CurrentCulture);

            // The selector writes its filter log into m_FilterLog through out, and Calculate later
            // passes it to ShowResults. ToList fixes the results so they can be enumerated more
            // than once.
            List<UlDeviceSelectorResult> result = m_UlDeviceSelector.SelectBestFeeder(ulDeviceSelectorInputArgs, out m_FilterLog, out var usedParameters).ToList();

            DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);

            return result;
        }

        /// <summary>
        /// Sets two feeder properties that record how the chosen contactor's connection types
        /// differ from the selected one. If the control-circuit type is known and differs, it is
        /// stored under the control-circuit key and the main key is cleared. Otherwise, if the
        /// main-circuit type matches, both keys are cleared; if it does not, the main-circuit type
        /// is stored. With no SwitchingMlfb both types are null, and because ToString on an empty
        /// nullable returns an empty string, both keys end up empty.
        /// </summary>
        private void DetermineWarningsForFilters(UlDeviceSelectorResult ulDeviceSelectorResult, IGraph graph)
        {
            ConnectionType? switchingMlfbCtrlCircuit = ulDeviceSelectorResult.SwitchingMlfb?.ConnectionTypeControlCircuit;
            ConnectionType? switchingMlfbMainCircuit = ulDeviceSelectorResult.SwitchingMlfb?.ConnectionTypeMainCircuit;

            if (switchingMlfbCtrlCircuit != null && switchingMlfbCtrlCircuit != SelectedConnectionType)
            {
                FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey, switchingMlfbCtrlCircuit.ToString(), graph);
                FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, string.Empty, graph);
            }
            else if (switchingMlfbMainCircuit == SelectedConnectionType)
            {
                FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey, string.Empty, graph);
                FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, string.Empty, graph);
            }
            else
            {
                FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey, string.Empty, graph);
                FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, switchingMlfbMainCircuit.ToString(), graph);
            }
        }

        /// <summary>
        /// The status is set to Failed before deleting, so it stays Failed unless a successful
        /// creation later sets it to Ok.
        /// </summary>
        private void DeleteDevices(IGraph graph)
        {
            m_Services.Backend.StatusCalculationService.UpdateResult(m_ControlDevicesGroup, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);
            m_UlFeederDevicesCreator.DeleteDevices(FeederUl, graph);
        }
    }
}
