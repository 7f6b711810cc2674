/*
 * Binds a table of additional power rows to a controller. Controller events merge new rows into
 * the bound collection, update the two calculated power sums and mirror the
 * consider-additional-powers flag. User actions go the other way: deleting a row or losing focus
 * pushes the whole row list back through SaveAdditionalPowers, and the checkbox command forwards
 * its bool to the controller. Initialize attaches the three event handlers before the controller
 * starts, and Deinitialize detaches them. Typing in the last clean row appends a fresh empty row,
 * and after a deletion every row except the last is made deletable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Mvvm;
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public class AdditionalPowersViewModel : ValidatableBase, ISizerFocusableComposition
    {
        /// <summary>
        /// Used only by the two tooltip builders, which the constructor calls.
        /// </summary>
        private readonly ISizerGlobalization _sizerGlobalization;

        private NumericInputValue _continuousPowerAdditionalPowersSum;

        private NumericInputValue _maxPowerAdditionalPowersSum;

        private ObservableCollection<AdditionalPowerViewModel> _additionalPowerList;

        public ObservableCollection<AdditionalPowerViewModel> AdditionalPowerList
        {
            get { return _additionalPowerList; }
            set { SetProperty(ref _additionalPowerList, value, () => AdditionalPowerList); }
        }
        
        private readonly IAdditionalPowerController _controller;

        private bool _isAdditionalPowersChecked;

        public bool IsAdditionalPowersChecked
        {
            get { return _isAdditionalPowersChecked; }
            set { SetProperty(ref _isAdditionalPowersChecked, value, () => IsAdditionalPowersChecked); }
        }

        private string _additionalContinuousPowerToolTip;
        public string AdditionalContinuousPowerToolTip
        {
            get { return _additionalContinuousPowerToolTip; }
            private set { SetProperty(ref _additionalContinuousPowerToolTip, value, () => AdditionalContinuousPowerToolTip); }
        }

        private string _additionalMaxPowerToolTip;
        public string AdditionalMaxPowerToolTip
        {
            get { return _additionalMaxPowerToolTip; }
            private set { SetProperty(ref _additionalMaxPowerToolTip, value, () => AdditionalMaxPowerToolTip); }
        }

        public NumericInputValue ContinuousPowerAdditionalPowersSum
        {
            get { return _continuousPowerAdditionalPowersSum; }
            private set { SetProperty(ref _continuousPowerAdditionalPowersSum, value, () => ContinuousPowerAdditionalPowersSum); }
        }
        public NumericInputValue MaxPowerAdditionalPowersSum
        {
            get { return _maxPowerAdditionalPowersSum; }
            private set { SetProperty(ref _maxPowerAdditionalPowersSum, value, () => MaxPowerAdditionalPowersSum); }
        }

        /// <summary>
        /// Bound from the view. The parameter is expected to be a bool, and any other value is
        /// ignored.
        /// </summary>
        public ICommand AdditionalPowersCheckedChangedCommand { get; set; }
        /// <summary>
        /// The parameter is the row position as an int. See AdditionalPowerDeleted.
        /// </summary>
        public ICommand DeleteRowCommand { get; set; }


        public AdditionalPowersViewModel(IAdditionalPowerController additionalPowerController, ISizerGlobalization sizerGlobalization)
        {
            _sizerGlobalization = sizerGlobalization;
            // Assigned to the field, so no PropertyChanged is raised. The controller's value
            // replaces it when ShouldConsiderAdditionalPowersChanged fires.
            _isAdditionalPowersChecked = true;
            _additionalPowerList = new ObservableCollection<AdditionalPowerViewModel>();
            _controller = additionalPowerController;
            AdditionalPowersCheckedChangedCommand = new DelegateCommand<object>(AdditionalPowersCheckedChanged);
            DeleteRowCommand = new DelegateCommand<object>(AdditionalPowerDeleted);
            // Both tooltips are built once here, with the culture that is current at construction.
            // This class does not rebuild them later.
            BuildTooltip4AdditionalContinuousPower();
            BuildTooltip4AdditionalMaxPower();

            // Both sums read zero until the controller reports calculated values.
            ContinuousPowerAdditionalPowersSum = new NumericInputValue(new SZDouble(0, 3)
                                                                       , UnitGroupId.NotDefined, true);
            MaxPowerAdditionalPowersSum = new NumericInputValue(new SZDouble(0, 3)
                                                                , UnitGroupId.NotDefined, true);
        }

        public void Initialize()
        {
            // The handlers are attached before _controller.Initialize runs, so any events it
            // raises are already received.
            _controller.AdditionalPowersChanged += _controller_AdditionalPowersChanged;
            _controller.ShouldConsiderAdditionalPowersChanged += _controller_ShouldConsiderAdditionalPowersChanged;
            _controller.AdditionalPowerSumChanged += _controller_AdditionalPowerSumChanged;
            _controller.Initialize();
        }

        /// <summary>
        /// Mirrors Initialize: it detaches the same three handlers and then deinitializes the
        /// controller.
        /// </summary>
        public void Deinitialize()
        {
            _controller.AdditionalPowersChanged -= _controller_AdditionalPowersChanged;
            _controller.ShouldConsiderAdditionalPowersChanged -= _controller_ShouldConsiderAdditionalPowersChanged;
            _controller.AdditionalPowerSumChanged -= _controller_AdditionalPowerSumChanged;
            _controller.Deinitialize();
        }

        private void _controller_AdditionalPowersChanged(object sender, EventArgs e)
        {
            // Merges the mapped controller rows into the existing collection instead of assigning
            // a new one, so the bound ObservableCollection instance stays the same.
            List<AdditionalPowerViewModel> additionalPowerVmList = AdditionalPowerMapper.MapToViewModel(_controller.AdditionalPowers);

            additionalPowerVmList.ForEach(power =>
            {
                // Rows are matched by Index. A mapped row with no match is appended.
                AdditionalPowerViewModel additionalPower = AdditionalPowerList.FirstOrDefault(y => y.Index.Equals(power.Index));
                if (additionalPower == null)
                {
                    _additionalPowerList.Add(power);
                }
                else
                {
                    if (!additionalPower.Equals(power))
                    {
                        // Replaces the row at position power.Index, which relies on every row's
                        // Index being equal to its place in the list.
                        _additionalPowerList[power.Index] = power;
                    }
                }
            });
            
            // Rows still in the collection but absent from the mapped list, compared with Equals,
            // are removed. The loop works from the last such row back to the first.
            IEnumerable<AdditionalPowerViewModel> differing =
                AdditionalPowerList.Except(additionalPowerVmList);
            
            if (differing.Any())
            {
                for (int i = differing.Count(); i > 0; i--)
                {
                    _additionalPowerList.Remove(differing.ElementAt(i-1));
                }
            }

            OnPropertyChanged("AdditionalPowerList");
        }

        private void _controller_AdditionalPowerSumChanged(object sender, EventArgs e)
        {
            // When there are no calculated values, the current sums are left unchanged.
            if (_controller.CalculatedPowerValues == null)
            {
                return;
            }

            SZDouble? additionalContinuousPower = null;
            SZDouble? additionalMaxPower = null;

            if (_controller.CalculatedPowerValues is { } calculatedPowerValues)
            {
                if (calculatedPowerValues.AdditionalContinuousPower.HasValue)
                {
                    // Each present value goes through the controller's UnitConverter with the kW
                    // and W unit ids and is then wrapped in an SZDouble with 3 as its second
                    // argument. A missing value leaves that sum null.
                    additionalContinuousPower = new SZDouble(
                        _controller.UnitConverter.Convert(
                            calculatedPowerValues.AdditionalContinuousPower.Value,
                            Siemens.Sizer.UnitHandling.Ids.UnitId.kW,
                            Siemens.Sizer.UnitHandling.Ids.UnitId.W
                        ),
                        3
                    );
                }
            }

            if (_controller.CalculatedPowerValues is { } calculatedPowerValues2)
            {
                if (calculatedPowerValues2.AdditionalMaxPower.HasValue)
                {

                    additionalMaxPower = new SZDouble(
                _controller.UnitConverter.Convert(
                    _controller.CalculatedPowerValues.AdditionalMaxPower.Value,
                    Siemens.Sizer.UnitHandling.Ids.UnitId.kW,
                    Siemens.Sizer.UnitHandling.Ids.UnitId.W),
                            3);
                }
            }

            // Both sums are replaced together, and each holds null when the controller has no
            // value for it.
            ContinuousPowerAdditionalPowersSum = new NumericInputValue(
                additionalContinuousPower,
                UnitGroupId.NotDefined,
                true);
            MaxPowerAdditionalPowersSum = new NumericInputValue(
                additionalMaxPower,
                UnitGroupId.NotDefined,
                true);
        }

        private void _controller_ShouldConsiderAdditionalPowersChanged(object sender, EventArgs e)
        {
            // Only mirrors the controller's flag. User changes travel the other way, through
            // AdditionalPowersCheckedChanged.
            IsAdditionalPowersChecked = _controller.ShouldConsiderAdditionalPowers;
        }

        private void AdditionalPowersCheckedChanged(object parameter)
        {
            if (parameter is bool)
            {
                bool shouldConsider = (bool)parameter;
                _controller.SetShouldConsiderAdditionalPowers(shouldConsider);
            }
        }

        private void AdditionalPowerDeleted(object parameter)
        {
            // An out-of-range val makes ElementAtOrDefault return null, so no row is matched for
            // removal, yet reindexing and saving still run.
            if (parameter is int val)
            {
                    _additionalPowerList.Remove(_additionalPowerList.ElementAtOrDefault(val));
                    // Reindexing comes before saving, so the saved rows carry consecutive indices
                    // starting at 0.
                    ReIndexAndSetDeletableOnAdditionalPowers();
                    SaveAdditionalPowers();
            }
        }

        private void SaveAdditionalPowers()
        {
            // The controller receives the whole current list each time, not only the changed row.
            _controller.SaveAdditionalPowers(AdditionalPowerMapper.MapFromViewModel(AdditionalPowerList.ToList()));
        }

        private void ReIndexAndSetDeletableOnAdditionalPowers()
        {
            // Example: after one of four rows is deleted, the remaining three get Index 0, 1 and
            // 2, with Deletable true, true and false.
            for(int l = 0; l < AdditionalPowerList.Count; l++)
            {
                AdditionalPowerList[l].ReIndex(l);
                //all except the last one are deletable
                AdditionalPowerList[l].Deletable = (l != (AdditionalPowerList.Count -1));
            }
        }
        
        /// <summary>
        /// The translated range template is formatted with the invariant culture, so the bounds
        /// -99999.99 and 99999.99 are printed with a period. Its arguments are the translated
        /// label, the two bounds and an empty string.
        /// </summary>
        private void BuildTooltip4AdditionalContinuousPower()
        {

            var range = _sizerGlobalization.GetTranslatedText("ID_Tooltip_Range_Template", _sizerGlobalization.GetCurrentCulture(), true);
            AdditionalContinuousPowerToolTip = string.Format(CultureInfo.InvariantCulture, range,
                _sizerGlobalization.GetTranslatedText("ID_DcLink_Power_AdditionalMeanPower", _sizerGlobalization.GetCurrentCulture(), true), -99999.99, 99999.99, string.Empty);
        }

        /// <summary>
        /// Works like the continuous tooltip but uses the maximum power label.
        /// </summary>
        private void BuildTooltip4AdditionalMaxPower()
        {

            var range = _sizerGlobalization.GetTranslatedText("ID_Tooltip_Range_Template", _sizerGlobalization.GetCurrentCulture(), true);
            AdditionalMaxPowerToolTip = string.Format(CultureInfo.InvariantCulture, range,
                _sizerGlobalization.GetTranslatedText("ID_DcLink_Power_AdditionalMaxPower", _sizerGlobalization.GetCurrentCulture(), true), -99999.99, 99999.99, string.Empty);
        }

        /// <summary>
        /// item.Item1 is the row position and item.Item2 is a flag from the view. Only keys
        /// accepted by CheckPressedKey get past the first check.
        /// </summary>
        public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
        {
            if (!CheckPressedKey(e))
                return;

            if (item != null)
            {
                // ElementAt throws if Item1 is outside the list.
                var desiredAddPower = AdditionalPowerList.ElementAt(item.Item1);
                // Typing in the last row while it is still clean, with Item2 true, marks that row
                // dirty, inserts an empty row at the next index and makes the typed row deletable.
                // For example, with rows 0 and 1, typing in row 1 adds row 2.
                if (!desiredAddPower.IsDirty && AdditionalPowerList.Count == item.Item1+1 && item.Item2)
                {
                    desiredAddPower.IsDirty = true;
                    AdditionalPowerList.Insert(item.Item1+1, new AdditionalPowerViewModel(item.Item1+1));
                    AdditionalPowerList[item.Item1].Deletable = true;
                }
            }
        }

        private bool CheckPressedKey(KeyEventArgs e)
        {
            // In the WPF Key enum, D0 to D9 and A to Z are contiguous, so this range covers every
            // digit and letter key. Minus, comma, period and decimal keys are also accepted.
            if ((e.Key >= Key.D0 && e.Key <= Key.Z) ||
                    (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
                    e.Key == Key.OemMinus || e.Key == Key.Subtract ||
                    e.Key == Key.OemComma || e.Key == Key.OemPeriod ||
                    e.Key == Key.Decimal)
            {
                return true;
            }
            return false;
        }

        public void OnFocusLost(Tuple<int, string> item)
        {
            // Saving is skipped when the list is empty, or when the item has a negative row or
            // blank text. A null item still triggers a save.
            if (AdditionalPowerList.Count == 0 || (item != null && (item.Item1<0 || String.IsNullOrWhiteSpace(item.Item2))))
                return;

            SaveAdditionalPowers();
        }

        /// <summary>
        /// Both handlers do nothing in this view model.
        /// </summary>
        public void OnGetFocus(Tuple<int, string> item) { }

        public void OnDragDropExecuted(int columnIndex) { }
        
    }
}
