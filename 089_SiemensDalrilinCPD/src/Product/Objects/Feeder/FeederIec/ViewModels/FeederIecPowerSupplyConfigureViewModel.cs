/*
 * Configures an IEC feeder that supplies a power-supply load. It shows the feeder's protection
 * type, the cabinet air temperature and data from the load's selected power-supply device, and it
 * writes edits straight into the feeder model. Calculate validates the load, asks the selection
 * helper for candidates and takes the first one as the selected device. CreateDevices then records
 * that device's rated current and, in one plugin command, deletes the feeder's devices, creates
 * new ones and saves. Changing the protection type saves the feeder and removes its devices. The
 * constructor wires the helpers, calls Update and then resets the short-circuit rating while
 * saving is disabled.
 */
using Validation = Siemens.Dalrilin.CPD.Common.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    public class FeederIecPowerSupplyConfigureViewModel : FeederIecConfigureBaseViewModel<IDeviceFilterResult>
    {
        #region Private 

        /// <summary>
        /// Taken from the args and used both for deleting devices and, through the creation helper,
        /// for creating them.
        /// </summary>
        private readonly IFeederDevicesCreatorIec m_IecFeederDevicesCreator;
        private readonly PowerSupplyIecDeviceSelectionHelper m_DeviceSelectionHelper;
        private readonly IecSingleDeviceCreationHelper m_DeviceCreationHelper;

        #endregion

        #region Properties

        public bool ExpandShortCircuitConfig
        {
            // The expand state is a session key scoped to the control-devices group rather than
            // feeder data, and it defaults to expanded.
            get => GetBooleanSessionKey(Constants.ExpandShortCircuitConfig, true, m_ControlDevicesGroup);
            set => SetBooleanSessionKey(Constants.ExpandShortCircuitConfig, value, m_ControlDevicesGroup);
        }

        /// <summary>
        /// Builds a new two-item list on every read, so callers should not rely on getting the same
        /// instance back.
        /// </summary>
        public static IEnumerable<ShortCircuitProtectionDeviceType> AvailableProtectionTypes => GetAvailableProtectionTypes();

        /// <summary>
        /// Validation fails with the "SelectValueRequest" message unless the value is one of
        /// AvailableProtectionTypes.
        /// </summary>
        [Validation.OneOf(nameof(AvailableProtectionTypes), "SelectValueRequest")]
        public ShortCircuitProtectionDeviceType SelectedProtectionType
        {
            get => FeederIec.UserDefinedConfig.ShortCircuitProtectionDeviceType;
            set
            {
                FeederIec.UserDefinedConfig.ShortCircuitProtectionDeviceType = value;
                OnPropertyChanged(nameof(SelectedProtectionType));
                // ConnectionTypeIsVisible is derived from the protection type, so it has to be
                // re-raised here as well.
                OnPropertyChanged(nameof(ConnectionTypeIsVisible));

                // Devices created for the old protection type no longer fit, so DeleteDevices is
                // passed to the save command that runs as a new plugin command.
                MainCircuitEnvironmentIec.GetSaveFeederCommand(FeederIec).ExecuteAsNewPluginCommand(DeleteDevices);
            }
        }

        /// <summary>
        /// The ternary returns the same bool that the feeder method gives.
        /// </summary>
        public bool ShowWarnMsgMaxRatedCurrentOfProtectionDeviceIsToLow => FeederIec.ShowUserDefinedRatedCurrentWarnMsg() ? true : false;
        public bool IsEnabledTextBoxMaxRatedCurrentOfProtectionDevice { get; set; }

        public int SelectedTemperature
        {
            get => FeederIec.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            set
            {
                // The integer is stored as degrees Celsius, and the getter reads it back in the
                // same unit.
                FeederIec.AirTemperatureInsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);

                OnPropertyChanged(nameof(SelectedTemperature));
                // Unlike a change of protection type, a temperature change saves without deleting
                // the created devices.
                Save();
            }
        }

        public string Phases => SitopGetHelpers.GetPhasesForPropertiesInUI(ElectricalLoad?.PowerSupply?.SelectedSitopDevice, CurrentCulture);
        /// <summary>
        /// This falls back to 0 when the load, its power supply or the selected device is missing,
        /// which makes IsMainCircuitCurrentValid false.
        /// </summary>
        public double MainCircuitCurrent => ElectricalLoad?.PowerSupply?.SelectedSitopDevice?.MainCircuitCurrent ?? 0;
        public bool IsMainCircuitCurrentValid => MainCircuitCurrent > 0;

        #endregion

        #region Constructor

        public FeederIecPowerSupplyConfigureViewModel(FeederViewModelArgs args) : base(args)
        {
            m_IecFeederDevicesCreator = args?.Cpd.Iec.FeederDevicesCreator;
            m_DeviceSelectionHelper = new PowerSupplyIecDeviceSelectionHelper(m_Services.Backend);
            m_DeviceCreationHelper = new Desktop.Plugin.Objects.Feeder.feeder.Common.IecSingleDeviceCreationHelper(m_Services, m_IecFeederDevicesCreator);

            Update();

            // Saving stays suppressed until the scope is disposed at the end of the using block.
            using (m_SavingDisabler.DisableScope())
            {
                SetOrInitFeederProperties();
            }
        }

        private void SetOrInitFeederProperties()
        {
            // Every construction resets the load feeder short-circuit rating to 0 A, because this
            // view model never computes it.
            FeederIec.LoadFeederShortCircuitCurrentRating = ValueWithUnit.Create(0, Unit.Ampere);
        }

        #endregion

        #region BasicActionCommands

        protected override void Calculate()
        {
            // The empty default lets an invalid load still run through CreateDevices and
            // ShowResults, with no selection.
            IReadOnlyList<IDeviceFilterResult> deviceResults = Array.Empty<IDeviceFilterResult>();
            if (m_LoadIecValidator.Validate(ElectricalLoad) == LoadStatus.Ok)
            {
                deviceResults = SelectDevices();
            }

            // The first candidate becomes the selection; it is null when the list is empty.
            var selectedDevice = deviceResults?.FirstOrDefault();
            if (selectedDevice == null)
            {
                m_Statistics?.RecordClickedCalculateNoResult(FeederIec, ElectricalLoad, Infeed);
            }
            // This also runs when the selection is null: the rated current becomes 0 and the old
            // devices are deleted, with no device picked for the creation helper.
            CreateDevices(selectedDevice, deviceResults);

            CalculationAndResultsViewModel.ShowResults(deviceResults, selectedDevice, Feeder, m_FilterLog);
        }

        public sealed override void Save() => base.Save();

        #endregion

        #region Create Functions

        protected override void CreateDevices(IDeviceFilterResult result, IReadOnlyList<IDeviceFilterResult> allResults)
        {
            // The rated current is set before the command runs, so it is already in place when
            // Save(graph) persists the feeder.
            SetRatedCurrentofSelectedProtectionDevice(result);

            m_PluginCommandFactory.Execute((graph) =>
            {
                // Old devices are deleted first so the feeder does not end up with two sets after
                // creation.
                DeleteDevices(graph);
                m_DeviceCreationHelper.CreateDevices(result, allResults, FeederIec, ElectricalLoad, Infeed, graph);
                Save(graph);
            }, "CpdDevicesCreated");
        }

        #endregion

        #region Select Functions

        protected override IReadOnlyList<IDeviceFilterResult> SelectDevices()
        {
            // The filter log written here is later passed to ShowResults by Calculate.
            var deviceResults = m_DeviceSelectionHelper.SelectDevices(FeederIec, ElectricalLoad, Infeed, out m_FilterLog);
            DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);
            return deviceResults;
        }

        #endregion

        #region Functions

        protected override void SetRatedCurrentofSelectedProtectionDevice(IDeviceFilterResult result)
        {
            if (result is null)
            {
                FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = 0;
            }
            else
            {
                FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = result.RatedCurrent;
            }
        }

        private void DeleteDevices(Cyravex.Plugin.IGraph graph)
            => m_IecFeederDevicesCreator.DeleteDevices(this.FeederIec, graph);

        private static IEnumerable<ShortCircuitProtectionDeviceType> GetAvailableProtectionTypes()
            => new List<ShortCircuitProtectionDeviceType>()
            {
                ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                ShortCircuitProtectionDeviceType.Fuse_gG
            };

        #endregion

        #region public functions

        public bool ConnectionTypeIsVisible => IsConnectionTypePropertyVisible();
        public System.Windows.Visibility FeederIecPowerSupplyControlsVisibility => VisibilityIfSitopPhaseIsNone();

        private System.Windows.Visibility VisibilityIfSitopPhaseIsNone()
        {
            // The check compares the display string returned by the phases helper with "None" and
            // hides the controls when they match.
            if (this.Phases == "None")
            {
                return System.Windows.Visibility.Collapsed;
            }
            else
            {
                return System.Windows.Visibility.Visible;
            }
        }

        private bool IsConnectionTypePropertyVisible()
        {
            if (SelectedProtectionType == ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
