/*
 * Binds one combi assignment slot to a view, where the user picks an axis and a pulse frequency
 * from combo boxes. Each pick is written into the temporary slot and reported to the
 * AssignmentController. Initialize fills the axis list from the controller and subscribes to
 * SelectedAxisIdsChanged, and Deinitialize removes that subscription. Changes that flow back from
 * the controller, or come in through UpdatePulseFrequencies and UpdateAxisSelection, write backing
 * fields directly and raise PropertyChanged by hand. That way a view refresh never runs the
 * setters and so never starts another swap or notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi
{
    public class CombiAssignmentSlotViewModel : BindableBase, IViewModel
    {
        #region FIELDS

        /// <summary>
        /// Shared with the AssignmentController: the setters write the user's selection into it,
        /// and the refresh methods read the selected axis id and pulse frequency back from it.
        /// </summary>
        private readonly Shared.Common.DomainModel.Commons.CombiAssignmentSlot _tempSlot;
        private readonly AssignmentController _assignmentController;

        #endregion
        #region PROPERTIES for SELECTION of AXIS & PULSEFREQUENCY

        /// <summary>
        /// Each Key is compared with the slot's SelectedAxisId, and the last entry is treated
        /// specially by UpdatePulseFrequencies and UpdateAxisSelection.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, string>> _availableAxes;
        public ObservableCollection<KeyValuePair<string, string>> AvailableAxes
        {
            get { return _availableAxes; }
            private set { SetProperty(ref _availableAxes, value); }
        }

        private int _selectedAxisIndex;

        public int SelectedAxisIndex
        {
            get { return _selectedAxisIndex; }
            set
            {
                // Captured before SetProperty so the axis this slot held before can be handed to
                // the swap below.
                var oldCombiIndex = _selectedAxisIndex;

                SetProperty(ref _selectedAxisIndex, value);

                // Update the temporary axis
                _tempSlot.SelectedAxisId = AvailableAxes[value].Key;

                // The swap is skipped when the newly chosen entry has a blank key, but the
                // controller is told about changed input in both cases.
                if (!string.IsNullOrWhiteSpace(_tempSlot.SelectedAxisId))
                {
                    _assignmentController.SwapTemporaryCombiAssignmentSlots(_tempSlot, AvailableAxes[oldCombiIndex].Key);
                }
                _assignmentController.NotifyAssignmentInputChanged();
            }
        }

        /// <summary>
        /// Keys are nullable, and UpdatePulseFrequencies treats a null key and a key of 0 as
        /// separate entries.
        /// </summary>
        private ObservableCollection<KeyValuePair<int?, string>> _availablePulseFrequencies;
        public ObservableCollection<KeyValuePair<int?, string>> AvailablePulseFrequencies
        {
            get { return _availablePulseFrequencies; }
            private set { SetProperty(ref _availablePulseFrequencies, value); }
        }

        private KeyValuePair<int?, string> _selectedPulseFrequency;
        public KeyValuePair<int?, string> SelectedPulseFrequency
        {
            get { return _selectedPulseFrequency; }
            set
            {
                SetProperty(ref _selectedPulseFrequency, value);

                // Only the key is stored in the slot, and the display text is rebuilt from
                // ConverterFrequencyList on the next refresh.
                _tempSlot.SelectedPulseFrequency = value.Key;

                _assignmentController.NotifyAssignmentInputChanged();
            }
        }

        private bool _axisIsEditable;
        public bool AxisIsEditable
        {
            get { return _axisIsEditable; }
            set
            {
                SetProperty(ref _axisIsEditable, value);
            }
        }

        private bool _pulseFrequencyIsEditable;
        public bool PulseFrequencyIsEditable
        {
            get
            {
                return _pulseFrequencyIsEditable;
            }
            set
            {
                SetProperty(ref _pulseFrequencyIsEditable, value);
            }
        }

        private bool _isPulseFrequencySupported;
        public bool IsPulseFrequencySupported
        {
            get
            {
                return _isPulseFrequencySupported;
            }
            set
            {
                SetProperty(ref _isPulseFrequencySupported, value);
            }
        }

        #endregion

        /// <summary>
        /// AvailableAxes stays null until Initialize runs, so Initialize must come before setting
        /// SelectedAxisIndex or calling UpdatePulseFrequencies or UpdateAxisSelection.
        /// </summary>
        public CombiAssignmentSlotViewModel(Shared.Common.DomainModel.Commons.CombiAssignmentSlot tempSlot, AssignmentController assignmentController)
        {
            _tempSlot = tempSlot;
            _assignmentController = assignmentController;
            AvailablePulseFrequencies = new ObservableCollection<KeyValuePair<int?, string>>();

            PulseFrequencyIsEditable = false;
            AxisIsEditable = true;
        }

        public void Initialize()
        {
            UpdateAvailableAxes();

            _assignmentController.SelectedAxisIdsChanged += OnSelectedAxisIdsChanged;
        }

        public void Deinitialize()
        {
            _assignmentController.SelectedAxisIdsChanged -= OnSelectedAxisIdsChanged;
        }

        private void OnSelectedAxisIdsChanged(object sender, EventArgs e)
        {
            // Swap events that name another slot type are ignored, while any other EventArgs, or a
            // swap for this slot's type, re-reads the selected axis index.
            if (e is CombiAssignmentSlotSwapEventArgs swapEventArgs &&
                swapEventArgs.ChangedSlotType != _tempSlot.Type)
            {
                // do nothing
                return;
            }

            UpdateSelectedAxisIndex();
        }

        private void UpdateAvailableAxes()
        {
            // The controller's AssignedAxes are copied into a new collection, so later changes to
            // them show here only when this method runs again.
            AvailableAxes = new ObservableCollection<KeyValuePair<string, string>>(_assignmentController.AssignedAxes);
            UpdateSelectedAxisIndex();
        }

        private void UpdateSelectedAxisIndex()
        {
            var selectedPair = AvailableAxes.FirstOrDefault(item => item.Key == _tempSlot.SelectedAxisId); // Selected axis id
            var selectedIndex = AvailableAxes.IndexOf(selectedPair);
            // When the slot's axis id is not in the list, the previous index is kept. The field is
            // set directly so the setter's swap and controller notification do not run for a
            // change that came from the controller.
            if (selectedIndex != -1)
            {
                _selectedAxisIndex = selectedIndex;
                OnPropertyChanged(() => SelectedAxisIndex);
            }
        }

        internal void UpdatePulseFrequencies(Shared.Common.DomainModel.Commons.CombiAssignmentSlot combiAssignmentSlot)
        {
            // Selecting the last axis entry, or passing no slot, clears the frequency list and
            // selection, disables editing and marks the frequency as supported.
            if (_selectedAxisIndex == AvailableAxes.Count - 1 || combiAssignmentSlot == null)
            {
                _selectedPulseFrequency = default(KeyValuePair<int?, string>);
                AvailablePulseFrequencies.Clear();
                PulseFrequencyIsEditable = false;
                IsPulseFrequencySupported = true;
                OnPropertyChanged(() => SelectedPulseFrequency);
                return;
            }

            var pulseFreq = combiAssignmentSlot.SelectedPulseFrequency;
            var localKeyValuePairs = new List<KeyValuePair<int?, string>>();
            // Each available frequency becomes a pair of the value and its display text from
            // ConverterFrequencyList, in the order the slot lists them.
            foreach (var i in combiAssignmentSlot.AvailablePulseFrequencies)
            {
                localKeyValuePairs.Add(new KeyValuePair<int?, string>(i, ConverterFrequencyList.GetValue(i)));
            }

            // A selected frequency of 0 that is not offered is put at the front of the list so the
            // combo box can display it.
            if (pulseFreq.HasValue && pulseFreq == 0)
            {
                if (localKeyValuePairs.All(x => x.Key != 0))
                {
                    if (localKeyValuePairs.Any())
                    {
                        localKeyValuePairs.Insert(0, new KeyValuePair<int?, string>(0, ConverterFrequencyList.GetValue(0)));
                    }
                    else
                    {
                        localKeyValuePairs.Add(new KeyValuePair<int?, string>(0, ConverterFrequencyList.GetValue(0)));
                    }
                }
            }

            //if the selected pulse frequency is not in the list of selectable frequencies, it will be added to the list,
            //so selected pulse frequency can have a correct display (but cant be selected from combobox because it not implemented in adapter loop) MCCHE-88931
            if (!pulseFreq.HasValue)
            {
                //add the selected pulse frequency to the list of available pulse frequencies
                if (localKeyValuePairs.All(x => x.Key != null))
                {
                    if (localKeyValuePairs.Any())
                    {
                        // A null selection that is not in the list is placed second, so keys [0,
                        // 4, 8] become [0, null, 4, 8], and an empty list just receives the null
                        // entry.
                        localKeyValuePairs.Insert(1, new KeyValuePair<int?, string>(null, ConverterFrequencyList.GetValue(null)));
                    }
                    else
                    {
                        localKeyValuePairs.Add(new KeyValuePair<int?, string>(null, ConverterFrequencyList.GetValue(null)));
                    }
                }
            }

            // A nonzero selection that is not offered goes before the first larger key, which
            // keeps an ascending list in order: keys [2, 4, 8] with 6 selected become [2, 4, 6,
            // 8].
            if (pulseFreq.HasValue && pulseFreq.Value != 0 && localKeyValuePairs.All(p => p.Key != pulseFreq.Value))
            {
                var wantedItemWithBiggerFreq = localKeyValuePairs.FirstOrDefault(p => p.Key > pulseFreq.Value);

                // When no key is larger, FirstOrDefault returns the default pair, so the selection
                // is appended: 10 added to [2, 4, 8] gives [2, 4, 8, 10].
                if (wantedItemWithBiggerFreq.Equals(new KeyValuePair<int?, string>(null, null)))
                {
                    localKeyValuePairs.Add(new KeyValuePair<int?, string>(pulseFreq.Value, ConverterFrequencyList.GetValue(pulseFreq.Value)));
                }
                else
                {
                    var addPosition = localKeyValuePairs.IndexOf(wantedItemWithBiggerFreq);
                    localKeyValuePairs.Insert(addPosition, new KeyValuePair<int?, string>(pulseFreq.Value, ConverterFrequencyList.GetValue(pulseFreq.Value)));
                }
            }

            // If the keys match the current list by SequenceEqualsSafeOrderNoMatters, the method
            // returns early and leaves the selection, the editable flag and the supported flag as
            // they were.
            if (_availablePulseFrequencies.Select(x => x.Key).SequenceEqualsSafeOrderNoMatters(localKeyValuePairs.Select(x => x.Key)))
                return;

            // Setting backing fields here keeps the SelectedPulseFrequency setter from writing
            // back into the slot or notifying the controller, and the four notifications below
            // then refresh the view.
            _availablePulseFrequencies = new ObservableCollection<KeyValuePair<int?, string>>(localKeyValuePairs);
            // If the slot's frequency is missing from the new list, the selection becomes the
            // default pair.
            _selectedPulseFrequency = AvailablePulseFrequencies.FirstOrDefault(x => x.Key == _tempSlot.SelectedPulseFrequency);
            // Editing needs an axis id on the passed slot, more than one choice in the list and an
            // axis other than the last one.
            _pulseFrequencyIsEditable = !string.IsNullOrWhiteSpace(combiAssignmentSlot.SelectedAxisId) &&
                                                _availablePulseFrequencies.Count > 1 && !(_selectedAxisIndex == AvailableAxes.Count - 1); //Axis 0 cannot be called pulse frequency;
            _isPulseFrequencySupported = _tempSlot.IsPulseFrequencySupported;

            OnPropertyChanged(() => AvailablePulseFrequencies);
            OnPropertyChanged(() => SelectedPulseFrequency);
            OnPropertyChanged(() => PulseFrequencyIsEditable);
            OnPropertyChanged(() => IsPulseFrequencySupported);
        }

        internal void UpdateAxisSelection(bool axisSelectable)
        {
            // The axis choice stays editable whenever the controller has no selected combi,
            // whatever axisSelectable says.
            AxisIsEditable = axisSelectable || _assignmentController.SelectedCombi == null;
            // When the axis is locked, the index is forced to the last entry through the field, so
            // no swap or controller notification takes place.
            if (!AxisIsEditable)
            {
                _selectedAxisIndex = AvailableAxes.Count - 1; //Axis free has to be the last displayed
                OnPropertyChanged(() => SelectedAxisIndex);
            }
        }
    }
}
