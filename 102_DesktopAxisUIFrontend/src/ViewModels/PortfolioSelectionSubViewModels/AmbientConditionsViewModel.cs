/*
 * Mirrors the ambient-condition settings held by an IAmbientConditionsController into bindable
 * lists, selected indices, labels, icons and visibility flags, and writes the user's selections
 * back to that controller. Data flows one way on each controller DataChanged event: the handler
 * copies every value list into fresh collections, then sets the selected indices from the
 * controller's current values. Each selection setter compares the new choice with the controller's
 * value and calls a controller setter only when they differ, so a refresh from the controller is
 * not sent back to it. The two commands flip the controller's combine flags for altitudes and
 * temperatures.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Frontend.Views.PortfolioSelectionSubViews;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    public class AmbientConditionsViewModel : BindableBase, IViewModel
    {
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IUnitGlobalization _unitGlobalization;
        /// <summary>
        /// Not readonly because Deinitialize sets it to null; after that every member that reads
        /// the controller throws, so the instance cannot be reused.
        /// </summary>
        private IAmbientConditionsController _controller;
        /// <summary>
        /// Each of these collections is replaced as a whole by the data-changed handler rather than
        /// edited in place, so bindings see a property change, not collection changes.
        /// </summary>
        private ObservableCollection<int> _instAltMotorList;
        private ObservableCollection<int> _tempMotorList;
        private ObservableCollection<int> _instAltFreqConvList;
        private ObservableCollection<int> _tempFreqConvList;
        private ObservableCollection<KeyValuePair<CoolantTemperatureSelection, string>> _coolantTemperatureSelectionList;
        private ObservableCollection<string> _minimalExplosionGasList;
        private ObservableCollection<string> _minimalExplosionDustList;
        /// <summary>
        /// Holds a resource key string such as ID_InstallationAltitude, chosen from the combine
        /// flag in the data-changed handler, not translated text.
        /// </summary>
        private string _instAltFreqConvLabelText;
        private string _tempFreqConvLabelText;
        private bool _isInstAltMotorBoxVisible;
        private bool _isTempMotorBoxVisible;
        private int _selectedInstAltMotorIndex;
        private int _selectedTempMotorIndex;
        private int _selectedInstAltFreqConvIndex;
        private int _selectedTempFreqConvIndex;
        private int _selectedCoolantTemperatureIndex;
        private int _selectedMinimalExplosionGasIndex;
        private int _selectedMinimalExplosionDustIndex;
        private bool _isCoolantTemperatureVisible;
        private NumericInputValue _coolantTemperature;
        private string _coolantTemperatureToolTip;
        /// <summary>
        /// Set to the split icon while the values are combined and to the combine icon while they
        /// are separate, so the button shows the action a click would take.
        /// </summary>
        private Cyravex.Base.Ui.Controls.BitmapIconResource _splitAndCombineButtonIcon4Altitude;
        private Cyravex.Base.Ui.Controls.BitmapIconResource _splitAndCombineButtonIcon4Temperature;

        public AmbientConditionsViewModel(
            IAmbientConditionsController controller,
            ISizerDesktopGlobalization globalization,
            IUnitGlobalization unitGlobalization)
        {
            _controller = controller;
            // Subscribed here rather than in Initialize, so any DataChanged the controller raises
            // during Initialize already fills this view model.
            _controller.DataChanged += AmbientConditionsControllerOnDataChanged;
            _globalization = globalization;
            _unitGlobalization = unitGlobalization;

            CombineAltitudesCommand = new DelegateCommand(OnCombineAltitudesCommandExecute);
            CombineTemperaturesCommand = new DelegateCommand(OnCombineTemperaturesCommandExecute);
        }

        #region Properties

        /// <summary>
        /// The private setter leaves the data-changed handler as the only place in this class that
        /// assigns the list.
        /// </summary>
        public ObservableCollection<int> InstAltMotorList {
            get { return _instAltMotorList; }
            private set { SetProperty(ref _instAltMotorList, value); }
        }

        public ObservableCollection<int> TempMotorList {
            get { return _tempMotorList; }
            private set { SetProperty(ref _tempMotorList, value); }
        }

        public ObservableCollection<int> InstAltFreqConvList {
            get { return _instAltFreqConvList; }
            private set { SetProperty(ref _instAltFreqConvList, value); }
        }

        public ObservableCollection<int> TempFreqConvList {
            get { return _tempFreqConvList; }
            private set { SetProperty(ref _tempFreqConvList, value); }
        }

        public ObservableCollection<KeyValuePair<CoolantTemperatureSelection, string>> CoolantTemperatureSelectionList {
            get { return _coolantTemperatureSelectionList; }
            set { SetProperty(ref _coolantTemperatureSelectionList, value); }
        }

        public ObservableCollection<string> MinimalExplosionGasList {
            get { return _minimalExplosionGasList; }
            set { SetProperty(ref _minimalExplosionGasList, value); }
        }

        public ObservableCollection<string> MinimalExplosionDustList {
            get { return _minimalExplosionDustList; }
            set { SetProperty(ref _minimalExplosionDustList, value); }
        }

        public string InstAltFreqConvLabelText {
            get { return _instAltFreqConvLabelText; }
            private set { SetProperty(ref _instAltFreqConvLabelText, value); }
        }

        public string TempFreqConvLabelText {
            get { return _tempFreqConvLabelText; }
            private set { SetProperty(ref _tempFreqConvLabelText, value); }
        }

        public bool IsInstAltMotorBoxVisible {
            get { return _isInstAltMotorBoxVisible; }
            set { SetProperty(ref _isInstAltMotorBoxVisible, value); }
        }

        public bool IsTempMotorBoxVisible {
            get { return _isTempMotorBoxVisible; }
            set { SetProperty(ref _isTempMotorBoxVisible, value); }
        }

        /// <summary>
        /// Computed on each read with no backing field, so bindings learn of changes only through
        /// RefreshIsSplitterVisibleState; false if the controller reports a multi-axis, gantry or
        /// main-sub axis.
        /// </summary>
        public bool IsSplitterVisible {
            get { return !_controller.IsUnderMultiAxis() && !_controller.IsGantryAxis() && !_controller.IsMainSubAxis(); }
        }

        public int SelectedInstAltMotorIndex {
            get { return _selectedInstAltMotorIndex; }
            set {
                // Example: list [1000, 2000, 3000] with controller altitude 2000; the handler sets
                // index 1, list[1] equals 2000, so no call. If the user picks index 2, 3000
                // differs and SetInstallationAltitude4Motor(3000) is called. Index -1 (value not
                // in list) clears the selection and sends nothing.
                if (SetProperty(ref _selectedInstAltMotorIndex, value)) {
                    if (value > -1) {
                        if (_controller.AmbientConditionsInformation.InstallationAltitudeMotor != InstAltMotorList[_selectedInstAltMotorIndex]) {
                            _controller.SetInstallationAltitude4Motor(InstAltMotorList[_selectedInstAltMotorIndex]);
                        }
                    }
                }
            }
        }

        public int SelectedTempMotorIndex {
            get { return _selectedTempMotorIndex; }
            set {
                // Same pattern as the altitude index: nothing is sent for -1 or when the chosen
                // value already matches the controller.
                if (SetProperty(ref _selectedTempMotorIndex, value)) {
                    if (value > -1) {
                        if (_controller.AmbientConditionsInformation.AmbientTemperatureMotor != TempMotorList[_selectedTempMotorIndex]) {
                            _controller.SetAmbientTemperature4Motor(TempMotorList[_selectedTempMotorIndex]);
                        }
                    }
                }
            }
        }

        public int SelectedInstAltFreqConvIndex {
            get { return _selectedInstAltFreqConvIndex; }
            set {
                // The index is only valid after InstAltFreqConvList has been assigned, which is
                // why the handler fills all lists before setting any index.
                if (SetProperty(ref _selectedInstAltFreqConvIndex, value)) {
                    if (value > -1) {
                        if (_controller.AmbientConditionsInformation.InstallationAltitudeFreqConv != InstAltFreqConvList[_selectedInstAltFreqConvIndex]) {
                            _controller.SetInstallationAltitude4FreqConv(InstAltFreqConvList[_selectedInstAltFreqConvIndex]);
                        }
                    }
                }
            }
        }

        public int SelectedTempFreqConvIndex {
            get { return _selectedTempFreqConvIndex; }
            set {
                if (SetProperty(ref _selectedTempFreqConvIndex, value)) {
                    if (value > -1) {
                        if (_controller.AmbientConditionsInformation.AmbientTemperatureFreqConv != TempFreqConvList[_selectedTempFreqConvIndex]) {
                            _controller.SetAmbientTemperature4FreqConv(TempFreqConvList[_selectedTempFreqConvIndex]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected index in the coolant temperature selection list
        /// </summary>
        public int SelectedCoolantTemperatureIndex {
            get { return _selectedCoolantTemperatureIndex; }
            set {
                if (SetProperty(ref _selectedCoolantTemperatureIndex, value)) {
                    // If no entry's key matches the controller's selection, FirstOrDefault yields
                    // a default pair and IndexOf then gives -1 unless the list holds a pair equal
                    // to that default.
                    var currentSelectionIndex = CoolantTemperatureSelectionList.IndexOf(
                        CoolantTemperatureSelectionList.FirstOrDefault(p =>
                                                                        p.Key ==
                                                                        _controller
                                                                            .AmbientConditionsInformation
                                                                            .CoolantTemperatureSelection));
                    // Writes back only for a real selection that differs from the controller's, so
                    // the handler's own assignment does not reach the controller again.
                    if (value > -1 && value != currentSelectionIndex)
                    {
                        _controller.SetCoolantTemperatureSelection(CoolantTemperatureSelectionList[value].Key);
                    }
                }
            }
        }

        public bool IsCoolantTemperatureVisible {
            get => _isCoolantTemperatureVisible;
            set => SetProperty(ref _isCoolantTemperatureVisible, value);
        }

        /// <summary>
        /// gets/sets selected coolant temperature from the temperature selection dropdown list
        /// </summary>
        public NumericInputValue CoolantTemperature {
            get => _coolantTemperature;
            set {
                if (SetProperty(ref _coolantTemperature, value)) {
                    // When the handler copies the controller's value in, Equals is true and the
                    // method returns, so no redundant SetCoolantTemperature call is made.
                    if (_controller.AmbientConditionsInformation.CoolantTemperature.Equals(value)) {
                        return;
                    }
                    _controller.SetCoolantTemperature(_coolantTemperature);
                }
            }
        }

        public string CoolantTemperatureToolTip {
            get { return _coolantTemperatureToolTip; }
            set { SetProperty(ref _coolantTemperatureToolTip, value); }
        }

        /// <summary>
        /// Returns the selected index in the explosion protection gas combobox
        /// </summary>
        public int SelectedMinimalExplosionGasIndex {
            get { return _selectedMinimalExplosionGasIndex; }
            set {
                if (SetProperty(ref _selectedMinimalExplosionGasIndex, value)) {
                    // Unlike the other indices, there is no -1 guard; the index is converted
                    // through PortfolioEnumConverter in both directions and compared with the
                    // controller's converted value.
                    var currentSelectionIndex = PortfolioEnumConverter.ExplosionProtectionGasToIndex(_controller.AmbientConditionsInformation.MinimalExplosionGas);
                    if (value != currentSelectionIndex) {
                        _controller.SetExplosionProtectionGas(PortfolioEnumConverter.IndexToExplosionProtectionGas(value));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected index in the explosion protection dust combobox
        /// </summary>
        public int SelectedMinimalExplosionDustIndex {
            get { return _selectedMinimalExplosionDustIndex; }
            set {
                if (SetProperty(ref _selectedMinimalExplosionDustIndex, value)) {
                    // Same conversion and comparison as the gas index, using the dust converter
                    // methods.
                    var currentSelectionIndex = PortfolioEnumConverter.ExplosionProtectionDustToIndex(_controller.AmbientConditionsInformation.MinimalExplosionDust);
                    if (value != currentSelectionIndex) {
                        _controller.SetExplosionProtectionDust(PortfolioEnumConverter.IndexToExplosionProtectionDust(value));
                    }
                }
            }
        }

        public Cyravex.Base.Ui.Controls.BitmapIconResource SplitAndCombineButtonIcon4Altitude {
            get { return _splitAndCombineButtonIcon4Altitude; }
            private set { SetProperty(ref _splitAndCombineButtonIcon4Altitude, value); }
        }

        public Cyravex.Base.Ui.Controls.BitmapIconResource SplitAndCombineButtonIcon4Temperature {
            get { return _splitAndCombineButtonIcon4Temperature; }
            private set { SetProperty(ref _splitAndCombineButtonIcon4Temperature, value); }
        }

        #region Commands

        public DelegateCommand CombineAltitudesCommand { get; }
        public DelegateCommand CombineTemperaturesCommand { get; }

        #endregion
        #endregion

        /// <summary>
        /// Unsubscribes before the controller is released so the handler cannot run against a null
        /// controller.
        /// </summary>
        public void Deinitialize()
        {
            _controller.DataChanged -= AmbientConditionsControllerOnDataChanged;
            _controller.Deinitialize();
            _controller = null;
        }

        public void Initialize()
        {
            // The handler is already attached in the constructor, so this only starts the
            // controller.
            _controller.Initialize();
        }

        #region Private methods

        /// <summary>
        /// Rebuilds the whole view state from the controller's AmbientConditionsInformation; lists
        /// first, then indices, then the combine-dependent labels, icons and visibility, then
        /// coolant values, tooltip and splitter visibility.
        /// </summary>
        private void AmbientConditionsControllerOnDataChanged(object sender, EventArgs e)
        {
            //Fill in down stream altitude/temperature values
            ObservableCollection<int> _lInstAltFreqConvList = new ObservableCollection<int>();
            // Copies into a new collection so later changes in the controller's list do not alter
            // the bound one until the next refresh.
            foreach (var item in _controller.AmbientConditionsInformation.InstAltFreqConvList) {
                var tmp = item;
                _lInstAltFreqConvList.Add(tmp);
            }
            InstAltFreqConvList = _lInstAltFreqConvList;

            ObservableCollection<int> _lTempFreqConvList = new ObservableCollection<int>();
            foreach (var item in _controller.AmbientConditionsInformation.TempFreqConvList) {
                var tmp = item;
                _lTempFreqConvList.Add(tmp);
            }
            TempFreqConvList = _lTempFreqConvList;

            //Fill in motor/gear unit values
            ObservableCollection<int> _lInstAltMotorList = new ObservableCollection<int>();
            foreach (var item in _controller.AmbientConditionsInformation.InstAltMotorList) {
                var tmp = item;
                _lInstAltMotorList.Add(tmp);
            }
            InstAltMotorList = _lInstAltMotorList;

            ObservableCollection<int> _lTempMotorList = new ObservableCollection<int>();
            foreach (var item in _controller.AmbientConditionsInformation.TempMotorList) {
                var tmp = item;
                _lTempMotorList.Add(tmp);
            }
            TempMotorList = _lTempMotorList;

            //Fill in other values
            ObservableCollection<KeyValuePair<CoolantTemperatureSelection, string>> _lCoolantTemperatureList
                    = new ObservableCollection<KeyValuePair<CoolantTemperatureSelection, string>>();
            foreach (var item in _controller.AmbientConditionsInformation.CoolantTemperatureSelectionList) {
                _lCoolantTemperatureList.Add(item);
            }
            CoolantTemperatureSelectionList = _lCoolantTemperatureList;

            ObservableCollection<string> _lMinimalExplosionGasList = new ObservableCollection<string>();
            foreach (var item in _controller.AmbientConditionsInformation.MinimalExplosionGasList) {
                var tmp = item;
                _lMinimalExplosionGasList.Add(tmp);
            }
            MinimalExplosionGasList = _lMinimalExplosionGasList;

            ObservableCollection<string> _lMinimalExplosionDustList = new ObservableCollection<string>();
            foreach (var item in _controller.AmbientConditionsInformation.MinimalExplosionDustList) {
                var tmp = item;
                _lMinimalExplosionDustList.Add(tmp);
            }
            MinimalExplosionDustList = _lMinimalExplosionDustList;

            // Set after every list is assigned because each setter indexes into its list; a value
            // missing from its list gives -1 and clears that selection.
            SelectedInstAltFreqConvIndex = InstAltFreqConvList.IndexOf(_controller.AmbientConditionsInformation.InstallationAltitudeFreqConv);
            SelectedTempFreqConvIndex = TempFreqConvList.IndexOf(_controller.AmbientConditionsInformation.AmbientTemperatureFreqConv);
            SelectedInstAltMotorIndex = InstAltMotorList.IndexOf(_controller.AmbientConditionsInformation.InstallationAltitudeMotor);
            SelectedTempMotorIndex = TempMotorList.IndexOf(_controller.AmbientConditionsInformation.AmbientTemperatureMotor);
            SelectedCoolantTemperatureIndex = CoolantTemperatureSelectionList.IndexOf(
                CoolantTemperatureSelectionList.FirstOrDefault(p => p.Key == _controller.AmbientConditionsInformation.CoolantTemperatureSelection));
            // Casts the enum straight to int here, while the setter compares against
            // PortfolioEnumConverter's index for the same value.
            SelectedMinimalExplosionGasIndex = (int)_controller.AmbientConditionsInformation.MinimalExplosionGas;
            SelectedMinimalExplosionDustIndex = (int)_controller.AmbientConditionsInformation.MinimalExplosionDust;
            // When combined, one box serves both motor and frequency converter, so the motor box
            // is hidden and the remaining box gets the generic label key.
            if (_controller.AmbientConditionsInformation.CombineInstallationAltitudes) {
                InstAltFreqConvLabelText = "ID_InstallationAltitude";
                SplitAndCombineButtonIcon4Altitude = new Cyravex.Base.Ui.Controls.BitmapIconResource() {
                    BitmapIconSource = _globalization.GetTranslatedPicture("ID_iconSplitV")
                };
                IsInstAltMotorBoxVisible = false;
            } else {
                InstAltFreqConvLabelText = "ID_InstallationAltitudeFreqConv";
                SplitAndCombineButtonIcon4Altitude = new Cyravex.Base.Ui.Controls.BitmapIconResource() {
                    BitmapIconSource = _globalization.GetTranslatedPicture("ID_iconCombine")
                };
                IsInstAltMotorBoxVisible = true;
            }
            if (_controller.AmbientConditionsInformation.CombineAmbientTemperatures) {
                TempFreqConvLabelText = "ID_Temperature";
                SplitAndCombineButtonIcon4Temperature = new Cyravex.Base.Ui.Controls.BitmapIconResource() {
                    BitmapIconSource = _globalization.GetTranslatedPicture("ID_iconSplitV")
                };
                IsTempMotorBoxVisible = false;
            } else {
                TempFreqConvLabelText = "ID_TemperatureFreqConv";
                SplitAndCombineButtonIcon4Temperature = new Cyravex.Base.Ui.Controls.BitmapIconResource() {
                    BitmapIconSource = _globalization.GetTranslatedPicture("ID_iconCombine")
                };
                IsTempMotorBoxVisible = true;
            }

            // Assigned through the property so a changed value is raised to the view; the setter's
            // Equals check keeps it from being sent back.
            CoolantTemperature = _controller.AmbientConditionsInformation.CoolantTemperature;
            // The numeric coolant input is shown only for the manual selection.
            IsCoolantTemperatureVisible = _controller.AmbientConditionsInformation.CoolantTemperatureSelection == CoolantTemperatureSelection.Manually;
            // Must follow the CoolantTemperature assignment because the tooltip reads its range
            // and unit.
            BuildTooltip4CoolantTemperature();

            // Called on each refresh since the axis kind the splitter depends on is read from the
            // controller and may have changed.
            RefreshIsSplitterVisibleState();
        }

        private void BuildTooltip4CoolantTemperature()
        {
            // Leaves the previous tooltip unchanged when there is no coolant value.
            if (CoolantTemperature != null)
            {
                // The translated template gets four arguments: translated label text, minimum,
                // maximum and translated unit text; invariant culture fixes how the numbers are
                // formatted.
                CoolantTemperatureToolTip = string.Format(System.Globalization.CultureInfo.InvariantCulture, _globalization.GetTranslatedText("ID_Tooltip_Range_Template", true),
                                                          _globalization.GetTranslatedText("ID_PortfolioSelection_CoolantTemperature_LabelText", true),
                                                          CoolantTemperature.MinValue,
                                                          CoolantTemperature.MaxValue,
                                                          _globalization.GetTranslatedText(_unitGlobalization.GetUnitText(CoolantTemperature.UserUnitId), true));
            }
        }

        #region CommandHandler

        private void OnCombineAltitudesCommandExecute() {
            // Only asks the controller to toggle; labels, icons and motor box visibility here
            // change when the next DataChanged runs the handler.
            _controller.SetCombineInstallationAltitudes(!_controller.AmbientConditionsInformation.CombineInstallationAltitudes);
        }

        private void OnCombineTemperaturesCommandExecute() {
            _controller.SetCombineAmbientTemperatures(!_controller.AmbientConditionsInformation.CombineAmbientTemperatures);
        }

        #endregion
        #endregion

        #region internal methods

        /// <summary>
        /// The visibility of splitter has to be refreshed when combine anyway-axis was changed 
        /// </summary>
        internal void RefreshIsSplitterVisibleState()
        {
            // Needed because IsSplitterVisible has no setter that could raise the notification
            // itself.
            OnPropertyChanged(() => IsSplitterVisible);
        }

        #endregion
    }
}
