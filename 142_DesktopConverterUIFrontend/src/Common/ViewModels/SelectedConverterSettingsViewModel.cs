using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
    public sealed class SelectedConverterSettingsViewModel : BindableBase, IViewModel
    {
        public SelectedConverterSettingsViewModel(SelectedConverterSettingsController controller)
        {
            Controller = controller;
            _controlModeMapper = new ControlModeEnumMapper();
            AvailableControlModes = [];
            AvailablePulseFrequencies = [];
            IsControlModeSupported = true;
            IsPulseFrequencySupported = true;
        }

        /// <summary>
        /// Flag is true, if the chosen grid type is LV, otherwise is false.
        /// </summary>
        public bool IsLowVoltageSupplySystem
        {
            get => _isLowVoltageSupplySystem;
            set => SetProperty(ref _isLowVoltageSupplySystem, value);
        }

        /// <summary>
        /// Controller editing the select converter settings.
        /// </summary>
        public SelectedConverterSettingsController Controller { get; }

        /// <summary>
        /// List of settable control modes.
        /// </summary>
        public ObservableCollection<string> AvailableControlModes
        {
            get => _availableControlModes;
            set => SetProperty(ref _availableControlModes, value);
        }

        /// <summary>
        /// The current control mode.
        /// </summary>
        public string SelectedControlMode
        {
            get => _selectedControlMode;
            set
            {
                if (SetProperty(ref _selectedControlMode, value))
                {
                    // The combo box writes null while its items are replaced; passing that to the
                    // mapper would set a bogus mode.
                    if (value != null)
                    {
                        Controller.SetControlMode(_controlModeMapper.GetEnumFromUITextId(value));
                    }
                }
            }
        }

        /// <summary>
        /// List of settable pulse frequencies.
        /// </summary>
        public ObservableCollection<KeyValuePair<int?, string>> AvailablePulseFrequencies
        {
            get => _availablePulseFrequencies;
            set => SetProperty(ref _availablePulseFrequencies, value);
        }

        /// <summary>
        /// Index of the current pulse frequency.
        /// </summary>
        public int SelectedPulseFrequencyIndex
        {
            get => _selectedPulseFrequencyIndex;
            set
            {
                if (SetProperty(ref _selectedPulseFrequencyIndex, value))
                {
                    // A negative index comes from the control while the list is cleared or empty
                    // and must not index into the list or reach the controller.
                    if (value >= 0)
                    {
                        Controller.SetPulseFrequency(AvailablePulseFrequencies[value].Key);
                    }
                }
            }
        }


        /// <summary>
        /// Whether control mode input values are currently editable.
        /// </summary>
        public bool IsControlModeSupported
        {
            get => _isControlModeSupported;
            set => SetProperty(ref _isControlModeSupported, value);
        }

        /// <summary>
        /// Whether pulse frequency input values are currently editable.
        /// </summary>
        public bool IsPulseFrequencySupported
        {
            get => _isPulseFrequencySupported;
            set => SetProperty(ref _isPulseFrequencySupported, value);
        }

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        public void Initialize()
        {
            // Subscribe before the controller initializes so that changes raised during
            // initialization are not missed.
            Controller.ConverterSettingsChanged += ConverterConfigControllerFreqConvConfigInformationChanged;
            Controller.Initialize();
            UpdateConverterSettings();
        }

        /// <summary>
        /// Deinitializes the view model.
        /// </summary>
        public void Deinitialize()
        {
            // Unsubscribe so the controller no longer refreshes or keeps this view model alive.
            Controller.ConverterSettingsChanged -= ConverterConfigControllerFreqConvConfigInformationChanged;
            Controller.Deinitialize();
        }

        private void ConverterConfigControllerFreqConvConfigInformationChanged(object sender, EventArgs e)
        {
            UpdateConverterSettings();
        }

        private void UpdateConverterSettings()
        {
            // Set through the property so that bound views are notified of the change.
            IsLowVoltageSupplySystem = Controller.GetIsLowVoltageSupplySystem();
            UpdateControlMode();
            UpdatePulseFrequency();
        }

        private void UpdateControlMode()
        {
            // We (by policy) always include the current control mode, just in case the controller
            // properties (as is the case now) happen to set the current mode without actually
            // listing it as supported mode.
            var controlModes = new List<ControlMode>();
            // The current mode is added first when absent so that the value selected below always
            // exists in the list.
            if (!Controller.AvailableControlModes.Contains(Controller.ControlMode))
            {
                controlModes.Add(Controller.ControlMode);
            }
            foreach (var mode in Controller.AvailableControlModes)
            {
                controlModes.Add(mode);
            }
            // Sorting uses the enum order, so the list order does not depend on which path added
            // the current mode.
            controlModes.Sort();
            AvailableControlModes = new ObservableCollection<string>(controlModes.Select(x => _controlModeMapper.GetUITextIdFromEnum(x)));

            // Setting the selected mode calls the controller again with the mode it already holds.
            SelectedControlMode = _controlModeMapper.GetUITextIdFromEnum(Controller.ControlMode);
            IsControlModeSupported = Controller.IsControlModeSupported;
        }

        private void UpdatePulseFrequency()
        {
            var availablePulseFrequencies = new List<KeyValuePair<int?, string>>();
            foreach (var availablePulseFreq in Controller.AvailablePulseFrequencies)
            {
                availablePulseFrequencies.Add(new KeyValuePair<int?, string>(availablePulseFreq, ConverterFrequencyList.GetValue(availablePulseFreq)));
            }

            // Weird cases:
            // 1. Pulsefrequency needs to be inserted at the front, because in backend there is no differentiation between 2k and 16k
            var pulseFreq = Controller.PulseFrequency;
            if (pulseFreq.HasValue && pulseFreq == 0 && availablePulseFrequencies.All(x => x.Key != 0))
            {
                if (availablePulseFrequencies.Any())
                {
                    // Zero goes to the front because the backend treats the 2k and 16k choices
                    // alike; the separate branch for an empty list mirrors the null case below.
                    availablePulseFrequencies.Insert(0, new KeyValuePair<int?, string>(0, ConverterFrequencyList.GetValue(0)));
                }
                else
                {
                    availablePulseFrequencies.Add(new KeyValuePair<int?, string>(0, ConverterFrequencyList.GetValue(0)));
                }
            }

            // 2. Insert not selected
            if (pulseFreq == null && availablePulseFrequencies.All(x => x.Key != null))
            {
                if (availablePulseFrequencies.Any())
                {
                    // Index 1 places the "not selected" entry after the first listed frequency; a
                    // list that holds only the fallback needs the Add branch, since Insert(1) on
                    // an empty list would throw.
                    availablePulseFrequencies.Insert(1, new KeyValuePair<int?, string>(null, ConverterFrequencyList.GetValue(null)));
                }
                else
                {
                    availablePulseFrequencies.Add(new KeyValuePair<int?, string>(null, ConverterFrequencyList.GetValue(null)));
                }
            }

            // 3. Pulse frequency not in available list (can occur when product changes to primary component based on derating)
            //
            //    This can happen in situations like:
            //     * FS C optimized => FS B, pulse frequency selected before is 2 kHz and selected afterwards is 4 kHz
            //     * FS C optimized => FS B, pulse frequency selected before is 4 kHz and selected afterwards is 8 kHz
            //
            //    In such cases we just add the pulse frequency before the first pulse frequency, that has a higher number than the selected one.
            //    If no pulse frequency has a higher number, then we just add it at the end.
            if (pulseFreq != null && pulseFreq != 0 && availablePulseFrequencies.All(p => p.Key != pulseFreq))
            {
                // Example: list 2, 8, 16 with a current value of 4 inserts 4 before 8; with a
                // current value of 32 no element is larger and 32 is appended.
                var pulseFrequencyElementAfterNewEntry = availablePulseFrequencies.FirstOrDefault(p => p.Key > pulseFreq);

                // A KeyValuePair is never null, so "not found" from FirstOrDefault is detected by
                // comparing against default(KeyValuePair) with a null key and null text; no real
                // entry has both.
                if (pulseFrequencyElementAfterNewEntry.Equals(new KeyValuePair<int?, string>()))
                {
                    availablePulseFrequencies.Add(new KeyValuePair<int?, string>(pulseFreq.Value, ConverterFrequencyList.GetValue(pulseFreq.Value)));
                }
                else
                {
                    var indexOfElementAfterNewEntry = availablePulseFrequencies.IndexOf(pulseFrequencyElementAfterNewEntry);
                    availablePulseFrequencies.Insert(indexOfElementAfterNewEntry, new KeyValuePair<int?, string>(pulseFreq.Value, ConverterFrequencyList.GetValue(pulseFreq.Value)));
                }
            }

            // The existing collection is refilled, not replaced, so bindings to this instance keep
            // working; clearing can reset the selected index through the bound control.
            AvailablePulseFrequencies.Clear();
            foreach (var item in availablePulseFrequencies)
            {
                AvailablePulseFrequencies.Add(item);
            }

            // FirstOrDefault returns default(KeyValuePair) when nothing matches, whose Key is
            // null; IndexOf then finds a null-key entry if one was inserted, so a missing
            // frequency can select the "not selected" row.
            var index = AvailablePulseFrequencies.IndexOf(AvailablePulseFrequencies.FirstOrDefault(p => p.Key == pulseFreq));
            // If the current value is still absent, the previous index is kept rather than set to
            // -1.
            if (index >= 0)
            {
                SelectedPulseFrequencyIndex = index;
            }
            IsPulseFrequencySupported = Controller.IsPulseFrequencySupported;
        }

        private readonly ControlModeEnumMapper _controlModeMapper;

        private ObservableCollection<string> _availableControlModes;
        private string _selectedControlMode;
        private ObservableCollection<KeyValuePair<int?, string>> _availablePulseFrequencies;
        private int _selectedPulseFrequencyIndex;
        private bool _isControlModeSupported;
        private bool _isPulseFrequencySupported;
        private bool _isLowVoltageSupplySystem;
    }
}
