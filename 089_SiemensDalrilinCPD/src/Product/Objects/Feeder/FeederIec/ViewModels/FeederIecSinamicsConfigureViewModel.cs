/*
 * Configures an IEC feeder that drives a drive-type load, following the same calculate, create and
 * save flow as the power-supply feeder. Calculate also needs the view model to be free of
 * validation errors. The selection helper, which works with a drive load helper, returns a result
 * whose FirstDeviceResults become the candidate list. When the chosen result carries drive
 * protection data, device creation also stores a footnote and computes the required breaking
 * capacity, which is kept as the feeder's short-circuit rating and shown in kA. The list of
 * protection types is set per instance in the constructor, and a disclaimer service decides
 * whether the load type is marked as a tech preview.
 */
using Validation = Siemens.Dalrilin.CPD.Common.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;

using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    public class FeederIecSinamicsConfigureViewModel : FeederIecConfigureBaseViewModel<IDeviceFilterResult>
    {
        #region Properties

        /// <summary>
        /// The value is false when any step of the service chain is null.
        /// </summary>
        public bool IsTechPreview { get; }
        public bool ExpandShortCircuitConfig
        {
            get => GetBooleanSessionKey(Constants.ExpandShortCircuitConfig, true, m_ControlDevicesGroup);
            set => SetBooleanSessionKey(Constants.ExpandShortCircuitConfig, value, m_ControlDevicesGroup);
        }

        /// <summary>
        /// The list is assigned once in the constructor and is what the OneOf validation on
        /// SelectedProtectionType checks against.
        /// </summary>
        public IEnumerable<ShortCircuitProtectionDeviceType> AvailableProtectionTypes { get; }

        [Validation.OneOf(nameof(AvailableProtectionTypes), "SelectValueRequest")]
        public ShortCircuitProtectionDeviceType SelectedProtectionType
        {
            get => FeederIec.UserDefinedConfig.ShortCircuitProtectionDeviceType;
            set
            {
                FeederIec.UserDefinedConfig.ShortCircuitProtectionDeviceType = value;
                OnPropertyChanged(nameof(SelectedProtectionType));
                OnPropertyChanged(nameof(ConnectionTypeIsVisible));
                
                // DeleteDevices is handed to the save command because devices chosen for the
                // previous protection type no longer fit.
                MainCircuitEnvironmentIec.GetSaveFeederCommand(FeederIec).ExecuteAsNewPluginCommand(DeleteDevices);
            }
        }

        public bool ShowWarnMsgMaxRatedCurrentOfProtectionDeviceIsToLow => FeederIec.ShowUserDefinedRatedCurrentWarnMsg();
        public bool IsEnabledTextBoxMaxRatedCurrentOfProtectionDevice { get; set; }

        private readonly IFeederDevicesCreatorIec m_IecFeederDevicesCreator;
        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
        private readonly SinamicsIecDeviceSelectionHelper m_DeviceSelectionHelper;
        private readonly IecSingleDeviceCreationHelper m_DeviceCreationHelper;

        public FeederIecSinamicsConfigureViewModel(FeederViewModelArgs args) : base(args)
        {
            m_IecFeederDevicesCreator = args?.Cpd.Iec.FeederDevicesCreator;
            m_SinamicsLoadHelper = args?.Cpd.Common.SinamicsLoadHelper;
            // The drive load helper from the args is handed to the selection helper, which uses it
            // when it filters.
            m_DeviceSelectionHelper = new SinamicsIecDeviceSelectionHelper(m_Services.Backend, m_SinamicsLoadHelper);
            m_DeviceCreationHelper = new IecSingleDeviceCreationHelper(m_Services, m_IecFeederDevicesCreator);
            // The protection types that the drive's device selection has a filter for.
            AvailableProtectionTypes = new[]
            {
                ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA,
                ShortCircuitProtectionDeviceType.Fuse_3NA
            };
            IsTechPreview = args?.Cpd.Common.Service?.DisclaimerService?.IsLoadTypeTechPreview(ElectricalLoad.LoadType) ?? false;
            // Update runs only after every helper and the protection list are assigned.
            Update();
        }

        public int SelectedTemperature
        {
            get => FeederIec.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            set
            {
                FeederIec.AirTemperatureInsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);

                OnPropertyChanged(nameof(SelectedTemperature));
                Save();
            }
        }

        public string Phases => SitopGetHelpers.GetPhasesForPropertiesInUI(ElectricalLoad?.PowerSupply?.SelectedSitopDevice, CurrentCulture);
        public double MainCircuitCurrent => ElectricalLoad?.PowerSupply?.SelectedSitopDevice?.MainCircuitCurrent ?? 0;
        public bool IsMainCircuitCurrentValid => MainCircuitCurrent > 0;
        public bool ConnectionTypeIsVisible => SelectedProtectionType == ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23;
        /// <summary>
        /// The rating is stored in amperes and shown in kA; for example, 50000 A reads as 50.
        /// </summary>
        public double GetIccSinamicsCombination => FeederIec.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.KiloAmpere);

        #endregion

        #region BasicActionCommands

        protected override void Calculate()
        {
            IReadOnlyList<IDeviceFilterResult> deviceResults = Array.Empty<IDeviceFilterResult>();
            // HasErrors also blocks selection, for example when the chosen protection type is not
            // in AvailableProtectionTypes.
            if (m_LoadIecValidator.Validate(ElectricalLoad) == LoadStatus.Ok && !HasErrors)
            {
                deviceResults = SelectDevices();
            }

            // The first candidate is taken as the selection, and it is null if nothing was found
            // or selection was skipped.
            var selectedDevice = deviceResults?.FirstOrDefault();
            if (selectedDevice == null)
            {
                m_Statistics?.RecordClickedCalculateNoResult(FeederIec, ElectricalLoad, Infeed);
            }
            // A null selection still runs CreateDevices, which zeroes the rated current and
            // removes the old devices.
            CreateDevices(selectedDevice, deviceResults);

            CalculationAndResultsViewModel.ShowResults(deviceResults, selectedDevice, Feeder, m_FilterLog);
        }

        public sealed override void Save() => base.Save();

        #endregion

        #region Create Functions

        protected override void CreateDevices(IDeviceFilterResult result, IReadOnlyList<IDeviceFilterResult> allResults)
        {
            SetRatedCurrentofSelectedProtectionDevice(result);

            m_PluginCommandFactory.Execute((graph) =>
                {
                    DeleteDevices(graph);
                    m_DeviceCreationHelper.CreateDevices(result, allResults, FeederIec, ElectricalLoad, Infeed, graph);

                    // Both pattern checks must match; if either fails, AdditionalInfo and the
                    // short-circuit rating keep their earlier values.
                    if(result is ISinamicsProtectionFilterResult protectionResult)
                    {
                        if (result.ResultOfContext is BaseSinamicsFeederFilterResult sinamicsResult) 
                        {
                            // A new model replaces any earlier AdditionalInfo, so only the
                            // footnote is set.
                            FeederIec.AdditionalInfo = new AdditionalFeederInfoModel()
                            {
                                Footnote = protectionResult.FootNoteKey
                            };

                            // A single pole maps to Poles.Two and any other count maps to
                            // Poles.Three, while the cast cuts off the fractional voltage, so
                            // 399.9 becomes 399.
                            int requiredBreakingCapacity = new DeviceDataSinamics().GetBreakingCapacityIec(
                                result.AssignmentTableEntryId, 
                                (int)sinamicsResult.NetVoltage, 
                                sinamicsResult.NumberOfPoles == 1 ? Poles.Two : Poles.Three);

                            // The capacity is stored in amperes, and GetIccSinamicsCombination
                            // converts it to kA for display.
                            FeederIec.LoadFeederShortCircuitCurrentRating = ValueWithUnit.Create(requiredBreakingCapacity, Unit.Ampere);
                            // The view gets the new kA value right away, since the rating is
                            // changed inside the command rather than through a property.
                            OnPropertyChanged(nameof(GetIccSinamicsCombination));
                        }
                    }
                    // Saving comes last so the footnote and the rating are persisted in the same
                    // plugin command as the new devices.
                    Save(graph);
                },
            "CpdDevicesCreated");
        }

        #endregion

        #region Select Functions

        protected override IReadOnlyList<IDeviceFilterResult> SelectDevices()
        {
            var filterResult = m_DeviceSelectionHelper.SelectDevices(FeederIec, ElectricalLoad, Infeed, out m_FilterLog);
            DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);
            // ToList materializes the first results so Calculate and ShowResults work on a fixed
            // list.
            return filterResult.FirstDeviceResults.ToList();
        }

        #endregion

        #region Functions

        protected override void SetRatedCurrentofSelectedProtectionDevice(IDeviceFilterResult result)
        {
            if (result is null)
            {
                // Without a result the stored rated current goes back to 0, so no earlier device's
                // value stays behind.
                FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = 0;
            }
            else
            {
                FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = result.RatedCurrent;
            }
        }

        private void DeleteDevices(Cyravex.Plugin.IGraph graph)
        => m_IecFeederDevicesCreator.DeleteDevices(this.FeederIec, graph);

        #endregion
    }
}
