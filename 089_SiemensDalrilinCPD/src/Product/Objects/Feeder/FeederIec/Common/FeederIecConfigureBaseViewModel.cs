/*
 * Backs the screen that configures one IEC feeder: ReadData loads the first infeed of the control
 * devices group and the first feeder of the group's parent, then caches that feeder's load and the
 * infeed's net properties. The Selected* properties read and write straight through to FeederIec's
 * cable and control supply settings and raise change notifications. The control supply and
 * connection setters also call OnDeviceSelectionRelevantParameterChanged. These properties
 * dereference FeederIec unguarded, so ReadData must have found a feeder first. Saving and the
 * single-line diagram both work from the same FeederIec.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using LoadFeederIecModel = Siemens.Dalrilin.CPD.Common.Models.LoadFeederIecModel;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Common
{
    public class FeederIecConfigureBaseViewModel<TResult> : FeederConfigureViewModel<TResult>
    {
        /// <summary>
        /// Set only in ReadData from the feeder's associated load; it stays null when no feeder was
        /// found.
        /// </summary>
        private IElectricalLoadIec m_ElectricalLoad;
        internal readonly ICpdMainCircuitEnvironmentIec MainCircuitEnvironmentIec;
        protected readonly ILoadIecValidator m_LoadIecValidator;
        /// <summary>
        /// First infeed of the control devices group; Voltage and NetProperties are both read from
        /// it.
        /// </summary>
        internal IInfeedIec Infeed;

        public override ICpdFeeder Feeder => FeederIec;

        public IFeederIec FeederIec { get; protected set; }

        public override IElectricalLoadIec ElectricalLoad => m_ElectricalLoad;

        /// <summary>
        /// Minimum of the net's nominal voltage in whole volts; 0 when the infeed, net, nominal
        /// voltage or minimum is null.
        /// </summary>
        public int Voltage => Infeed?.ElectricalNet?.NominalVoltage?.Minimum?.GetInt(Unit.Volt) ?? 0;

        /// <summary>
        /// Load power converted to kilowatts; 0 when there is no load or no power value.
        /// </summary>
        public double Power => ElectricalLoad?.Power?.AsUnit(Unit.KiloWatt).AsDouble() ?? 0;

        public double Current => ElectricalLoad?.Current?.GetDouble(Unit.Ampere) ?? 0;

        /// <summary>
        /// Integer values of the duct-circuit enum, offered as the choices for
        /// SelectedNumbersOfCableInDucts.
        /// </summary>
        public IEnumerable<int> AvailableNumbersOfCableInDucts =>
            EnumUtility.GetIntValuesFromEnum<NumbersOfLoadedCircuitsInCableDuct>();

        [ShouldTriggerSave]
        public int SelectedNumbersOfCableInDucts
        {
            // Reads and writes the feeder's cable object directly; unlike the control supply
            // setters, this does not signal a device-selection change.
            get => FeederIec.CableInside.NoOfLoadsInDuct;
            set
            {
                FeederIec.CableInside.NoOfLoadsInDuct = value;
                OnPropertyChanged();
            }
        }

        [ShouldTriggerSave]
        public IecInstallationMethod SelectedInstallationMethod
        {
            get => FeederIec.CableInside.IecInstallationMethod;
            set
            {
                FeederIec.CableInside.IecInstallationMethod = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<CableTypeSelectionIec> AvailableCableTypes { get; } = IecConstants.GetSupportedCableTypes();

        [ShouldTriggerSave]
        public CableTypeSelectionIec SelectedCableType
        {
            // Built fresh on every read from the stored conductor material and isolation; the
            // setter splits the pair back into those two fields.
            get => new CableTypeSelectionIec(FeederIec.CableInside.ConductorMaterial, FeederIec.CableInside.Isolation);
            set
            {
                FeederIec.CableInside.ConductorMaterial = value.ConductorMaterial;
                FeederIec.CableInside.Isolation = value.Isolation;
                OnPropertyChanged();
            }
        }

        public IEnumerable<VoltageType> AvailableTypeControlSupplyVoltages =>
            new[] { VoltageType.Ac, VoltageType.Dc };

        [ShouldTriggerSave]
        public VoltageType SelectedTypeControlSupplyVoltage
        {
            get => FeederIec.ControlSupplyVoltage.VoltageType;
            set
            {
                // Both values are captured before the feeder's voltage is replaced, because the
                // getters read from the feeder.
                var oldValue = SelectedTypeControlSupplyVoltage;
                var selectedVoltage = SelectedControlSupplyVoltage;

                // On an AC/DC switch the current voltage is kept if the new list has it, otherwise
                // the list's first entry is used. Example: DC 12 V to AC gives 24 V because 12 is
                // not in the AC list; AC 230 V to DC keeps 230. Setting the same type keeps the
                // voltage.
                if ((value == VoltageType.Ac) && (oldValue == VoltageType.Dc))
                {
                    selectedVoltage = AcControlSupplyVoltages.Contains(SelectedControlSupplyVoltage)
                        ? SelectedControlSupplyVoltage
                        : AcControlSupplyVoltages.FirstOrDefault();
                }
                else if ((value == VoltageType.Dc) && (oldValue == VoltageType.Ac))
                {
                    selectedVoltage = DcControlSupplyVoltages.Contains(SelectedControlSupplyVoltage)
                        ? SelectedControlSupplyVoltage
                        : DcControlSupplyVoltages.FirstOrDefault();
                }

                // The voltage type is stored only inside this voltage value, so changing the type
                // means replacing the whole value.
                FeederIec.ControlSupplyVoltage = selectedVoltage.As(Unit.Volt).AsVoltage(value);

                OnPropertyChanged();
                // The offered list and the selected value both depend on the type, so the view
                // must re-read them.
                OnPropertyChanged(nameof(AvailableControlSupplyVoltages));
                OnPropertyChanged(nameof(SelectedControlSupplyVoltage));
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        //DC: 12 24 34 42 48 60 72 110 125 220 230 250

        private protected virtual int[] AcControlSupplyVoltages { get; } = {24, 32, 42, 48, 92, 100, 110, 120, 125, 189, 200, 208, 220, 230, 240, 380 };

        /// <summary>
        /// Virtual so derived view models can supply other lists; the AC/DC switch and
        /// AvailableControlSupplyVoltages both read through these properties.
        /// </summary>
        private protected virtual int[] DcControlSupplyVoltages { get; } = { 12, 24, 34, 42, 48, 60, 72, 110, 125, 220, 230, 250 };

        public IEnumerable<int> AvailableControlSupplyVoltages =>
            SelectedTypeControlSupplyVoltage == VoltageType.Ac
                ? AcControlSupplyVoltages
                : DcControlSupplyVoltages;

        [ShouldTriggerSave]
        public int SelectedControlSupplyVoltage
        {
            // Only the voltage's Minimum is exposed, as whole volts.
            get => FeederIec.ControlSupplyVoltage.Minimum.GetInt(Unit.Volt);
            set
            {
                // The new value keeps the currently stored AC/DC type.
                FeederIec.ControlSupplyVoltage = value
                    .As(Unit.Volt)
                    .AsVoltage(SelectedTypeControlSupplyVoltage);

                OnPropertyChanged();
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        public IEnumerable<ConnectionType> AvailableConnectionTypes
        {
            get
            {
                // DIL is offered only when switching technology is not ClassicControls; Fixed is
                // always offered, last.
                if (FeederIec.SwitchingTechnology != FeederSwitchingTechnology.ClassicControls)
                {
                    yield return ConnectionType.DIL;
                }

                yield return ConnectionType.Fixed;
            }
        }

        [ShouldTriggerSave]
        public ConnectionType SelectedConnectionType
        {
            get => FeederIec.ConnectionType;
            set
            {
                FeederIec.ConnectionType = value;

                OnPropertyChanged();
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        public ICpdElectricalNetProperties NetProperties { get; set; }

        public FeederIecConfigureBaseViewModel(FeederViewModelArgs args) : base(args)
        {
            // The null-conditional guards only args itself; the Cpd chain after it is dereferenced
            // directly.
            MainCircuitEnvironmentIec = args?.Cpd.Iec.MainCircuitEnvironment;
            m_LoadIecValidator = args?.Cpd.Common.Service.LoadValidator.Iec;
        }

        /// <summary>
        /// Variant that runs the save command against the given graph instead of saving the feeder
        /// directly.
        /// </summary>
        public void Save(IGraph graph)
        {
            // Saving runs only when a disabler exists and reports IsEnabled; a null disabler means
            // nothing is saved.
            if (m_SavingDisabler?.IsEnabled ?? false)
            {
                MainCircuitEnvironmentIec.GetSaveFeederCommand(FeederIec).Execute(graph);
            }
        }

        public override void Save()
        {
            if (m_SavingDisabler?.IsEnabled ?? false)
            {
                MainCircuitEnvironmentIec.SaveFeeder(FeederIec);
            }
        }

        protected override void ReadData()
        {
            // The infeed comes from the group itself, but the feeder comes from the group's
            // parent.
            Infeed = MainCircuitEnvironmentIec?.GetInfeeds(m_ControlDevicesGroup)?.FirstOrDefault();
            FeederIec = MainCircuitEnvironmentIec?.GetFeeders(m_ControlDevicesGroup?.GetParent())?.FirstOrDefault();

            // Derived from the feeder and infeed just read, so these two lines must follow the
            // lookups.
            m_ElectricalLoad = FeederIec?.AssociatedLoad;
            NetProperties = Infeed?.ElectricalNet;
        }

        protected override void NavigateToLoad()
        {
            m_Services.Platform.NavigationService.Navigate(ElectricalLoad);
        }

        protected sealed override void SetupSldView()
        {
            // Without a feeder the previous SldView is left untouched.
            if (FeederIec == null)
                return;

            // A missing data provider counts as missing devices, so the feeder is treated as not
            // OK.
            var hasFeederMissingDevices = m_CpdService?.CpdDataProvider?.HasFeederMissingDevices(FeederIec) ?? true;
            var isFeederOk = !hasFeederMissingDevices &&
                             ControlDeviceStatus.CheckIfControlsGroupIsOk(
                                 m_Services?.Backend?.StatusCalculationService,
                                 m_ControlDevicesGroup);

            // The load is validated only when the feeder is OK, because the && stops early;
            // properties show only when both checks pass.
            var showProperties = isFeederOk && (m_LoadIecValidator.Validate(ElectricalLoad) == LoadStatus.Ok);

            // The old diagram view model is disposed before being replaced, since a new one is
            // built on every call.
            SldView?.Dispose();

            var feederModel = new LoadFeederIecModel(FeederIec, FeederIec?.LoadFeederGroup?.GetName());
            var inputs = new SldVisibilityInputs
            {
                ShowProperties = showProperties,
                ShowInsideOutsideText = true,
            };
            SldView = new SingleLineDiagramIecViewModel(feederModel, m_CpdService, inputs, m_CpdAssistant);
        }
    }
}
