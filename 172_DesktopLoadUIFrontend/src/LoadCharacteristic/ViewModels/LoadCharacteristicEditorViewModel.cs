/*
 * Backs an editor for a single load characteristic. Controller data is copied into one
 * LoadCharacteristicModel at index 0 of LoadCharacteristic, with a display unit and a tooltip for
 * each field, and edits are written back. Data comes in through ControllerDataChanged, which leads
 * to RefreshLoadCharacteristicData or RefreshUnits. It goes out through GetLoadCharacteristicData
 * and SaveLoadCharacteristicData on focus loss, drag-drop, input-mode change, characteristic
 * selection and load-point table changes; units go out through PackUnits and SaveUnits. Initialize
 * must run first and Deinitialize undoes its subscriptions. InputAsPower decides which field of
 * each power/torque pair is editable, both at index 0 and in the table.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.UI.Backend.LoadCharacteristic;
using Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels.Models;
using Desktop.Load.UI.Frontend.ToolTip;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using System.Windows.Input;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Frontend.Common.Models;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

#endregion

namespace Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels
{
    /// <summary>
    /// The ISizerFocusableComposition members at the end are how the hosting sizer table reports
    /// focus, key and drag-drop events, and most of them end in a full save.
    /// </summary>
    public class LoadCharacteristicEditorViewModel : ToolTipViewModelBase, IViewModel, ISizerFocusableComposition
    {
        private readonly ISizerGlobalization _sizerGlobalization;
        /// <summary>
        /// Built in the constructor from the adapter and observer. It is the only source of data
        /// and units and the only place they are saved to.
        /// </summary>
        private readonly LoadCharacteristicEditorController _loadCharacteristicController;
        /// <summary>
        /// Every method reads or writes only element 0. The constructor adds one element so that
        /// index exists before any controller data arrives, and a refresh replaces it rather than
        /// adding to it.
        /// </summary>
        private ObservableCollection<LoadCharacteristicModel> _loadCharacteristic;
        /// <summary>
        /// Holds the integer form of CharacteristicType. It is matched against Item1 of
        /// SelectableLoadCharacteristics and cast back to the enum when data is packed.
        /// </summary>
        private int _selectedLoadCharacteristic;

        private UnitId _minSpeedUnit;
        private UnitId _maxSpeedUnit;
        private UnitId _powerUnit;
        private UnitId _torqueUnit;
        private UnitId _cornerSpeedUnit;

        private bool _isOverloadOpened;
        /// <summary>
        /// Kept as the opposite of _inputAsTorque by RefreshLoadCharacteristicData. Editability
        /// follows this flag alone.
        /// </summary>
        private bool _inputAsPower;
        private bool _inputAsTorque;

        private UnitId _overloadCornerPowerUnit;
        private UnitId _overloadCornerTorqueUnit;
        private UnitId _overloadMaxPowerUnit;
        private UnitId _overloadMaxTorqueUnit;

        private UnitId _furtherLoadPointBaseLoadPowerUnit;
        private UnitId _furtherLoadPointsBaseLoadTorqueUnit;
        private UnitId _furtherLoadPointsOverloadPowerUnit;
        private UnitId _furtherLoadPointsOverloadTorqueUnit;
        private UnitId _furtherLoadPointsLoadSpeedUnit;
        /// <summary>
        /// Text ids for the overload labels, reassigned on each data refresh according to the
        /// characteristic type.
        /// </summary>
        private string _overloadAsTorqueTextId;
        private string _overloadAsPowerTextId;

        public bool IsOverloadOpened
        {
            get { return _isOverloadOpened; }
            // A request to close the overload section is ignored, with no change notification,
            // while any element's IsOverloadCollapsable returns false. A request to open it is
            // always accepted.
            set
            {
                if (!value &&
                    _loadCharacteristic.Any(x
                        => !x.IsOverloadCollapsable()))
                    return;

                SetProperty(ref _isOverloadOpened, value);
            }
        }

        /// <summary>
        /// Supplies the default unit for each tooltip entry built in InitToolTip.
        /// </summary>
        public DefaultUnits4Mechanics DefaultUnits { get; }

        public bool InputAsPower
        {
                get { return _inputAsPower; }
                set {
                    // SetProperty returns true only on a real change. Only then are the
                    // power/torque editable flags flipped and the whole data set saved, so
                    // assigning the current value does nothing.
                    if( SetProperty(ref _inputAsPower, value)
                        )
                    {
                    UpdateAllIsEditable();
                    SaveLoadCharacteristicData(GetLoadCharacteristicData());
                }
        }

        }

        public bool InputAsTorque
        {
            get { return _inputAsTorque; }
            // Only stores the flag. No editability update or save follows from this setter.
            set { SetProperty(ref _inputAsTorque, value); }
        }

        public ObservableCollection<LoadCharacteristicModel> LoadCharacteristic 
        {
            get { return _loadCharacteristic; }
            set { SetProperty(ref _loadCharacteristic, value); }
        }

        public UnitId CornerSpeedUnit 
        {
            get
            {
                return _cornerSpeedUnit;
            }

            // Each unit setter stores the unit and then calls OnUnitChanged with the tooltip key
            // it was registered under in InitToolTip. OnUnitChanged runs even when SetProperty
            // found no change.
            set
            {
                SetProperty(ref _cornerSpeedUnit, value);
                OnUnitChanged("CornerSpeed", value);
            }
        }

        public UnitId TorqueUnit
        {
            get
            {
                return _torqueUnit;
            }

            set
            {
                SetProperty(ref _torqueUnit, value);
                // Key "Torque", the same key that LoadUnits passes to UpdateTargetUnit for this
                // unit.
                OnUnitChanged("Torque", value);
            }
        }

        public UnitId PowerUnit
        {
            get
            {
                return _powerUnit;
            }

            set
            {
                SetProperty(ref _powerUnit, value);
                OnUnitChanged("Power", value);
            }
        }

        public UnitId MinSpeedUnit
        {
            get
            {
                return _minSpeedUnit;
            }

            set
            {
                SetProperty(ref _minSpeedUnit, value);
                OnUnitChanged("MinSpeed", value);
            }
        }

        public UnitId MaxSpeedUnit
        {
            get
            {
                return _maxSpeedUnit;
            }
            set
            {
                SetProperty(ref _maxSpeedUnit, value);
                OnUnitChanged("MaxSpeed", value);
            }
        }

        /// <summary>
        /// The overload units use keys starting with "CornerOverload" or "MaxOverload", which match
        /// the entries refreshed by UpdateToolTips.
        /// </summary>
        public UnitId OverloadCornerPowerUnit
        {
            get
            {
                return _overloadCornerPowerUnit;
            }

            set
            {
                SetProperty(ref _overloadCornerPowerUnit, value);
                OnUnitChanged("CornerOverloadPower", value);
            }
        }

        public UnitId OverloadCornerTorqueUnit
        {
            get
            {
                return _overloadCornerTorqueUnit;
            }

            set
            {
                SetProperty(ref _overloadCornerTorqueUnit, value);
                OnUnitChanged("CornerOverloadTorque", value);
            }
        }

        public UnitId OverloadMaxPowerUnit
        {
            get
            {
                return _overloadMaxPowerUnit;
            }

            set
            {
                SetProperty(ref _overloadMaxPowerUnit, value);
                OnUnitChanged("MaxOverloadPower", value);
            }
        }

        public UnitId OverloadMaxTorqueUnit
        {
            get
            {
                return _overloadMaxTorqueUnit;
            }

            set
            {
                SetProperty(ref _overloadMaxTorqueUnit, value);
                OnUnitChanged("MaxOverloadTorque", value);
            }
        }

        /// <summary>
        /// The further-load-point unit keys ("BaseLoadPower", "BaseLoadTorque", "OverloadPower",
        /// "OverloadTorque", "LoadSpeed") are registered in InitToolTip. They are not among the
        /// keys UpdateToolTips rebuilds for the index 0 fields.
        /// </summary>
        public UnitId FurtherLoadPointsBaseLoadPowerUnit
        {
            get
            {
                return _furtherLoadPointBaseLoadPowerUnit;
            }

            set
            {
                SetProperty(ref _furtherLoadPointBaseLoadPowerUnit, value);
                OnUnitChanged("BaseLoadPower", value);
            }
        }

        public UnitId FurtherLoadPointsBaseLoadTorqueUnit
        {
            get
            {
                return _furtherLoadPointsBaseLoadTorqueUnit;
            }

            set
            {
                SetProperty(ref _furtherLoadPointsBaseLoadTorqueUnit, value);
                OnUnitChanged("BaseLoadTorque", value);
            }
        }

        public UnitId FurtherLoadPointsOverloadPowerUnit
        {
            get
            {
                return _furtherLoadPointsOverloadPowerUnit;
            }

            set
            {
                SetProperty(ref _furtherLoadPointsOverloadPowerUnit, value);
                OnUnitChanged("OverloadPower", value);
            }
        }

        public UnitId FurtherLoadPointsOverloadTorqueUnit
        {
            get
            {
                return _furtherLoadPointsOverloadTorqueUnit;
            }

            set
            {
                SetProperty(ref _furtherLoadPointsOverloadTorqueUnit, value);
                OnUnitChanged("OverloadTorque", value);
            }
        }

        public UnitId FurtherLoadPointsLoadSpeedUnit
        {
            get
            {
                return _furtherLoadPointsLoadSpeedUnit;
            }

            set
            {
                SetProperty(ref _furtherLoadPointsLoadSpeedUnit, value);
                OnUnitChanged("LoadSpeed", value);
            }
        }

        /// <summary>
        /// Pairs of characteristic id and translated display text. The list order is not the id
        /// order.
        /// </summary>
        public ObservableCollection<Tuple<int, string>> SelectableLoadCharacteristics { get; set; }

        public int SelectedLoadCharacteristic
        {
            get { return _selectedLoadCharacteristic; }
            set {
                // Writes the field without SetProperty and then saves the whole data set.
                // GetLoadCharacteristicData casts this value to CharacteristicType.
                _selectedLoadCharacteristic = value;
                SaveLoadCharacteristicData(GetLoadCharacteristicData());
            }
        }

        /// <summary>
        /// Rebound by RefreshLoadCharacteristicData, so the label follows the characteristic type
        /// the controller last reported.
        /// </summary>
        public string OverloadAsTorqueTextId
        {
            get { return _overloadAsTorqueTextId; }
            set { SetProperty(ref _overloadAsTorqueTextId, value); }
        }

        public string OverloadAsPowerTextId
        {
            get { return _overloadAsPowerTextId; }
            set { SetProperty(ref _overloadAsPowerTextId, value); }
        }

        /// <summary>
        /// Only builds objects here and subscribes to nothing. Units, tooltips and data stay
        /// unloaded until Initialize runs.
        /// </summary>
        public LoadCharacteristicEditorViewModel(ILoadAdapter loadAdapter, IChangeObserver changeObserver, ISizerGlobalization globalization)
        {
            _loadCharacteristicController = new LoadCharacteristicEditorController(loadAdapter, changeObserver);
            _sizerGlobalization = globalization;
            LoadCharacteristic = new ObservableCollection<LoadCharacteristicModel>();
            LoadCharacteristic.Add(new LoadCharacteristicModel());
            DefaultUnits = new DefaultUnits4Mechanics(true);

            // Texts are translated once, using the culture current at construction. The ids in
            // display order are 2, 3, 0, 1 and 4, and the selected id is stored in
            // _selectedLoadCharacteristic.
            SelectableLoadCharacteristics =
                new ObservableCollection<Tuple<int, string>>()
                {
                    new Tuple<int, string>(2, globalization.GetTranslatedText("ID_LoadCharacteristic_ConstantTorque", globalization.GetCurrentCulture(), true)),
                    new Tuple<int, string>(3, globalization.GetTranslatedText("ID_LoadCharacteristic_ConstantPower", globalization.GetCurrentCulture(), true)),
                    new Tuple<int, string>(0, globalization.GetTranslatedText("ID_LoadCharacteristic_LinearTorque", globalization.GetCurrentCulture(), true)),
                    new Tuple<int, string>(1, globalization.GetTranslatedText("ID_LoadCharacteristic_SquareLawTorque", globalization.GetCurrentCulture(), true)),
                    new Tuple<int, string>(4, globalization.GetTranslatedText("Sizer_ID_LoadCharacteristic_OnlyLoadPoints", globalization.GetCurrentCulture(), true))
                };
            // The table model exists from construction on, but its change events are hooked up
            // only in Initialize.
            FurtherLoadPointsModel = new LoadPointTableModel(globalization);

        }

        /// <summary>
        /// The order matters. Units are loaded before InitToolTip because each ToolTipInfo takes
        /// the unit property values current when it is added. Data is refreshed after InitToolTip
        /// because the refresh calls UpdateToolTips, which looks those entries up.
        /// </summary>
        public void Initialize()
        {
            FurtherLoadPointsModel.LoadPointsDataChanged += OnLoadPointsDataChanged;
            FurtherLoadPointsModel.LoadPointsUnitChanged += OnLoadPointsUnitChanged;

            FurtherLoadPointsModel.Initialize();
            _loadCharacteristicController.Initialize();
            // Without this step the tooltip entries would be created from the unit fields' unset
            // values instead of the controller's units.
            RefreshUnits();
            InitToolTip();
            RefreshLoadCharacteristicData();

            // The overload section starts open if any of the four overload values at index 0 has a
            // value. If none has one, false is requested, and the setter may keep the section
            // open.
            IsOverloadOpened = LoadCharacteristic[0].CornerOverloadPower.Value.HasValue
                                   || LoadCharacteristic[0].CornerOverloadTorque.Value.HasValue
                                   || LoadCharacteristic[0].MaxOverloadPower.Value.HasValue
                                   || LoadCharacteristic[0].MaxOverloadTorque.Value.HasValue;
            // Subscribed last, so controller changes raised during the earlier setup steps are not
            // handled here.
            _loadCharacteristicController.ControllerDataChanged += OnControllerChanged;
        }

        public void Deinitialize()
        {
            // Unsubscribes before deinitializing the controller, so nothing raised during
            // controller teardown reaches this view model.
            _loadCharacteristicController.ControllerDataChanged -= OnControllerChanged;
            _loadCharacteristicController.Deinitialize();
            FurtherLoadPointsModel.LoadPointsDataChanged -= OnLoadPointsDataChanged;
            FurtherLoadPointsModel.LoadPointsUnitChanged -= OnLoadPointsUnitChanged;
        }

        /// <summary>
        /// Registers 14 entries, each holding a default unit, the current unit and a text id. The
        /// keys are the strings later passed to OnUnitChanged, UpdateTargetUnit and GetToolTipInfo.
        /// The further-load-point power and torque entries share one text id per group.
        /// </summary>
        protected override void InitToolTip()
        {
            ToolTipInfos.Add("Power", new ToolTipInfo(DefaultUnits.DefaultPowerUnit, PowerUnit, "ID_ConstantLoad_Power"));
            ToolTipInfos.Add("Torque", new ToolTipInfo(DefaultUnits.DefaultTorqueUnit, TorqueUnit, "ID_ConstantLoad_Torque"));
            ToolTipInfos.Add("CornerOverloadPower", new ToolTipInfo(DefaultUnits.DefaultPowerUnit, OverloadCornerPowerUnit, "ID_LoadCharacteristic_OverloadAsPowerWithOverload"));
            ToolTipInfos.Add("CornerOverloadTorque", new ToolTipInfo(DefaultUnits.DefaultTorqueUnit, OverloadCornerTorqueUnit, "ID_LoadCharacteristic_OverloadAsTorqueWithOverload"));
            ToolTipInfos.Add("MaxOverloadPower", new ToolTipInfo(DefaultUnits.DefaultPowerUnit, OverloadMaxPowerUnit, "ID_LoadCharacteristic_MaxOverloadAsPowerWithOverload"));
            ToolTipInfos.Add("MaxOverloadTorque", new ToolTipInfo(DefaultUnits.DefaultTorqueUnit, OverloadMaxTorqueUnit, "ID_LoadCharacteristic_MaxOverloadAsTorqueWithOverload"));
            ToolTipInfos.Add("MinSpeed", new ToolTipInfo(DefaultUnits.DefaultLoadSpeedUnit, MinSpeedUnit, "ID_LoadCharacteristic_MinLoadSpeed"));
            ToolTipInfos.Add("CornerSpeed", new ToolTipInfo(DefaultUnits.DefaultLoadSpeedUnit, CornerSpeedUnit, "ID_LoadCharacteristic_CornerSpeed"));
            ToolTipInfos.Add("MaxSpeed", new ToolTipInfo(DefaultUnits.DefaultLoadSpeedUnit, MaxSpeedUnit, "ID_LoadCharacteristic_MaxLoadSpeed"));
            ToolTipInfos.Add("BaseLoadTorque", new ToolTipInfo(DefaultUnits.DefaultTorqueUnit, FurtherLoadPointsBaseLoadTorqueUnit, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad"));
            ToolTipInfos.Add("BaseLoadPower", new ToolTipInfo(DefaultUnits.DefaultPowerUnit, FurtherLoadPointsBaseLoadPowerUnit, "ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad"));
            ToolTipInfos.Add("OverloadPower", new ToolTipInfo(DefaultUnits.DefaultPowerUnit, FurtherLoadPointsOverloadPowerUnit, "ID_LoadCharacteristic_FurtherLoadPoints_Overload"));
            ToolTipInfos.Add("OverloadTorque", new ToolTipInfo(DefaultUnits.DefaultTorqueUnit, FurtherLoadPointsOverloadTorqueUnit, "ID_LoadCharacteristic_FurtherLoadPoints_Overload"));
            ToolTipInfos.Add("LoadSpeed", new ToolTipInfo(DefaultUnits.DefaultLoadSpeedUnit, FurtherLoadPointsLoadSpeedUnit, "ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed"));
        }

        #region Handling of controller events

        private void OnControllerChanged(object sender, string propertyName)
        {
            // Only these two property names trigger work. Any other name from the controller is
            // ignored.
            switch (propertyName)
            {
                case "LoadCharacteristicData":
                    RefreshLoadCharacteristicData();
                    break;
                case "EditorUnits":
                    RefreshUnits();
                    break;
            }
        }

        #endregion Handling of controller events

        #region Refreshment of data after initialization or change in backend

        /// <summary>
        /// Returns without changing anything if either the data or the units are still null.
        /// Otherwise it builds a fresh model that wraps each backend value in its own view model.
        /// </summary>
        private void RefreshLoadCharacteristicData()
        {
            var data = _loadCharacteristicController.LoadCharacteristicData;
            var units = _loadCharacteristicController.EditorUnits;
            if (data == null || units == null)
                return;

            var viewModelData = new LoadCharacteristicModel
            {
                Power = new NullablePinableDoubleViewModel(data.BaseLoadPower),
                Torque = new NullablePinableDoubleViewModel(data.BaseLoadTorque),
                CornerOverloadPower =
                    new NullablePinableDoubleViewModel(data.OverloadPowerAtCornerLoadSpeed),
                CornerOverloadTorque =
                    new NullablePinableDoubleViewModel(data.OverloadTorqueAtCornerLoadSpeed),
                MaxSpeed =
                    new NullablePinableDoubleViewModel(data.MaxLoadSpeed),
                CornerSpeed =
                    new NullablePinableDoubleViewModel(data.CornerLoadSpeed),
                MaxOverloadPower =
                    new NullablePinableDoubleViewModel(data.OverloadPowerAtMaxLoadSpeed),
                MaxOverloadTorque =
                    new NullablePinableDoubleViewModel(data.OverloadTorqueAtMaxLoadSpeed),
                MinSpeed =
                    new NullablePinableDoubleViewModel(data.MinLoadSpeed),
                IsValid = data.IsValid,
                IsOverloadOpened = IsOverloadOpened,
                InputType = data.LoadCharacteristicInputType
            };
            // Assigning by index replaces the single element, and ObservableCollection reports
            // that as a Replace to bound views.
            LoadCharacteristic[0] = viewModelData;
            UpdateToolTips();

            // Additional load points are owned by the table model and refreshed there.
            FurtherLoadPointsModel.RefreshLoadCharacteristicData(data.AdditionalLoadPoints);

            // ConstantPower selects the "MaxOverload" label ids. Every other characteristic type
            // selects the "CommonOverload" ones.
            if (data.CharacteristicType == CharacteristicType.ConstantPower)
            {
                OverloadAsPowerTextId = "ID_LoadCharacteristic_MaxOverloadAsPower";
                OverloadAsTorqueTextId = "ID_LoadCharacteristic_MaxOverloadAsTorque";
            }
            else
            {
                OverloadAsPowerTextId = "ID_LoadCharacteristic_CommonOverloadAsPower";
                OverloadAsTorqueTextId = "ID_LoadCharacteristic_CommonOverloadAsTorque";
            }

            // The input mode is taken from the backend's editable flag on Power. For example,
            // Power.IsEditable true gives _inputAsPower true and _inputAsTorque false. The fields
            // are written directly, so the InputAsPower setter and its save do not run, and change
            // notifications are raised by hand instead.
            _inputAsPower = LoadCharacteristic[0].Power.IsEditable;
            _inputAsTorque = !_inputAsPower;

            this.OnPropertyChanged("InputAsPower");
            this.OnPropertyChanged("InputAsTorque");
            // Re-applies the editable flags derived from Power to all six power/torque fields and
            // to the table, so they agree with the mode just read.
            UpdateAllIsEditable();
            // Written to the field rather than the property, so the refresh does not trigger a
            // save back to the controller.
            _selectedLoadCharacteristic = (int)data.CharacteristicType;
            this.OnPropertyChanged("SelectedLoadCharacteristic");
        }

        /// <summary>
        /// Skips the tooltip rebuild while the Power field at index 0 is null, because
        /// UpdateToolTips would then only update the fields that exist.
        /// </summary>
        internal void RefreshUnits()
        {
            LoadUnits(_loadCharacteristicController.EditorUnits);
            if (LoadCharacteristic[0].Power != null)
            {
                UpdateToolTips();
            }
        }

        /// <summary>
        /// A null units object leaves every current unit unchanged. Each unit is written to its
        /// field, bypassing the setters and their OnUnitChanged call, and is then handed to
        /// UpdateTargetUnit under its tooltip key.
        /// </summary>
        private void LoadUnits(LoadCharacteristicEditorUnits units)
        {
            if (units != null)
            {
                _powerUnit = units.BaseLoadPowerUnit;
                UpdateTargetUnit("Power", _powerUnit);
                _torqueUnit = units.BaseLoadTorqueUnit;
                UpdateTargetUnit("Torque", _torqueUnit);

                _minSpeedUnit = units.MinLoadSpeedUnit;
                UpdateTargetUnit("MinSpeed", _minSpeedUnit);
                _cornerSpeedUnit = units.CornerLoadSpeedUnit;
                UpdateTargetUnit("CornerSpeed", _cornerSpeedUnit);
                _maxSpeedUnit = units.MaxLoadSpeedUnit;
                UpdateTargetUnit("MaxSpeed", _maxSpeedUnit);

                _overloadCornerPowerUnit = units.OverloadPowerAtCornerLoadSpeedUnit;
                UpdateTargetUnit("CornerOverloadPower", _overloadCornerPowerUnit);

                _overloadCornerTorqueUnit = units.OverloadTorqueAtCornerLoadSpeedUnit;
                UpdateTargetUnit("CornerOverloadTorque", _overloadCornerTorqueUnit);

                _overloadMaxPowerUnit = units.OverloadPowerAtMaxLoadSpeedUnit;
                UpdateTargetUnit("MaxOverloadPower", _overloadMaxPowerUnit);

                _overloadMaxTorqueUnit = units.OverloadTorqueAtMaxLoadSpeedUnit;
                UpdateTargetUnit("MaxOverloadTorque", _overloadMaxTorqueUnit);

                _furtherLoadPointsBaseLoadTorqueUnit = units.FurtherLoadPointsBaseTorqueUnit;
                UpdateTargetUnit("BaseLoadTorque", _furtherLoadPointsBaseLoadTorqueUnit);

                _furtherLoadPointBaseLoadPowerUnit = units.FurtherLoadPointsBasePowerUnit;
                UpdateTargetUnit("BaseLoadPower", _furtherLoadPointBaseLoadPowerUnit);

                _furtherLoadPointsOverloadPowerUnit = units.FurtherLoadPointsOverloadPowerUnit;
                UpdateTargetUnit("OverloadPower", _furtherLoadPointsOverloadPowerUnit);

                _furtherLoadPointsOverloadTorqueUnit = units.FurtherLoadPointsOverloadTorqueUnit;
                UpdateTargetUnit("OverloadTorque", _furtherLoadPointsOverloadTorqueUnit);

                _furtherLoadPointsLoadSpeedUnit = units.FurtherLoadPointsLoadSpeedUnit;
                UpdateTargetUnit("LoadSpeed", _furtherLoadPointsLoadSpeedUnit);

                // Notifications are raised only after every field has been assigned, so bindings
                // never see a half-updated set.
                OnPropertyChanged(() => PowerUnit);
                OnPropertyChanged(() => TorqueUnit);
                OnPropertyChanged(() => MinSpeedUnit);
                OnPropertyChanged(() => CornerSpeedUnit);
                OnPropertyChanged(() => MaxSpeedUnit);
                OnPropertyChanged(() => OverloadCornerPowerUnit);
                OnPropertyChanged(() => OverloadCornerTorqueUnit);
                OnPropertyChanged(() => OverloadMaxPowerUnit);
                OnPropertyChanged(() => OverloadMaxTorqueUnit);
                OnPropertyChanged(() => FurtherLoadPointsBaseLoadTorqueUnit);
                OnPropertyChanged(() => FurtherLoadPointsBaseLoadPowerUnit);
                OnPropertyChanged(() => FurtherLoadPointsOverloadPowerUnit);
                OnPropertyChanged(() => FurtherLoadPointsOverloadTorqueUnit);
                OnPropertyChanged(() => FurtherLoadPointsLoadSpeedUnit);

                // The table receives its five units as base power, base torque, overload power,
                // overload torque and load speed.
                FurtherLoadPointsModel.LoadUnits(units.FurtherLoadPointsBasePowerUnit,
                                                 units.FurtherLoadPointsBaseTorqueUnit,
                                                 units.FurtherLoadPointsOverloadPowerUnit,
                                                 units.FurtherLoadPointsOverloadTorqueUnit,
                                                 units.FurtherLoadPointsLoadSpeedUnit);
            }
        }

        /// <summary>
        /// Rebuilds the tooltips of the nine fields at index 0 with the current culture.
        /// Null-checking each field lets the method run against a model that has not been fully
        /// filled in.
        /// </summary>
        protected override void UpdateToolTips()
        {
            if (LoadCharacteristic[0].Power != null)
                LoadCharacteristic[0].Power.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("Power"));
            if (LoadCharacteristic[0].Torque != null)
                LoadCharacteristic[0].Torque.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("Torque"));
            if (LoadCharacteristic[0].CornerOverloadPower != null)
                LoadCharacteristic[0].CornerOverloadPower.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("CornerOverloadPower"));
            if (LoadCharacteristic[0].CornerOverloadTorque != null)
                LoadCharacteristic[0].CornerOverloadTorque.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("CornerOverloadTorque"));
            if (LoadCharacteristic[0].MaxOverloadPower != null)
                LoadCharacteristic[0].MaxOverloadPower.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("MaxOverloadPower"));
            if (LoadCharacteristic[0].MaxOverloadTorque != null)
                LoadCharacteristic[0].MaxOverloadTorque.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("MaxOverloadTorque"));
            if (LoadCharacteristic[0].MinSpeed != null)
                LoadCharacteristic[0].MinSpeed.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("MinSpeed"));
            if (LoadCharacteristic[0].CornerSpeed != null)
                LoadCharacteristic[0].CornerSpeed.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("CornerSpeed"));
            if (LoadCharacteristic[0].MaxSpeed != null)
                LoadCharacteristic[0].MaxSpeed.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("MaxSpeed"));
         }

        protected override void UpdateToolTips(string key)
        {
            
        }

        /// <summary>
        /// The three power fields are editable exactly when InputAsPower is true, and the three
        /// torque fields otherwise. For example, InputAsPower false makes Torque,
        /// CornerOverloadTorque and MaxOverloadTorque editable. All six fields at index 0 must be
        /// non-null here.
        /// </summary>
        private void UpdateAllIsEditable()
        {
            LoadCharacteristic[0].Power.IsEditable = InputAsPower;
            LoadCharacteristic[0].Torque.IsEditable = !InputAsPower;
            LoadCharacteristic[0].CornerOverloadPower.IsEditable = InputAsPower;
            LoadCharacteristic[0].CornerOverloadTorque.IsEditable = !InputAsPower;
            LoadCharacteristic[0].MaxOverloadPower.IsEditable = InputAsPower;
            LoadCharacteristic[0].MaxOverloadTorque.IsEditable = !InputAsPower;
            FurtherLoadPointsModel.UpdateAllIsEditable(InputAsPower);
        }

        /// <summary>
        /// Sends the units gathered by PackUnits to the controller as one object.
        /// </summary>
        protected override void SaveUnits()
        {
            _loadCharacteristicController.SaveTableUnits(PackUnits());
        }

        private void SaveLoadCharacteristicData(LoadCharacteristicData data)
        {
            _loadCharacteristicController.SaveLoadCharacteristicData(data);
        }

        #endregion Refreshment of data after initialization or change in backend

        #region Local helper methods for packing and unpacking data

        /// <summary>
        /// Builds a new data object from the model at index 0. Each field's value and metadata are
        /// copied into a new NullablePinnableDouble, and the characteristic type and additional
        /// load points are added.
        /// </summary>
        private LoadCharacteristicData GetLoadCharacteristicData()
        {
            var data = new LoadCharacteristicData();
            // Stamps the current overload state onto every model in the collection before packing.
            // The packed data itself has no field for it.
            foreach (var characteristic in _loadCharacteristic)
            {
                characteristic.IsOverloadOpened = IsOverloadOpened;
            }

            data.BaseLoadPower = new NullablePinnableDouble(LoadCharacteristic[0].Power.Value,
                                    LoadCharacteristic[0].Power.IsEditable,
                                    LoadCharacteristic[0].Power.IsPinVisible,
                                    LoadCharacteristic[0].Power.IsValid,
                                    LoadCharacteristic[0].Power.IsEdited,
                                    LoadCharacteristic[0].Power.Significance,
                                    LoadCharacteristic[0].Power.ValidationProperty,
                                    LoadCharacteristic[0].Power.MinValue,
                                    LoadCharacteristic[0].Power.MaxValue);
            data.BaseLoadTorque = new NullablePinnableDouble(LoadCharacteristic[0].Torque.Value,
                LoadCharacteristic[0].Torque.IsEditable,
                LoadCharacteristic[0].Torque.IsPinVisible,
                LoadCharacteristic[0].Torque.IsValid,
                LoadCharacteristic[0].Torque.IsEdited,
                LoadCharacteristic[0].Torque.Significance,
                LoadCharacteristic[0].Torque.ValidationProperty,
                LoadCharacteristic[0].Torque.MinValue,
                LoadCharacteristic[0].Torque.MaxValue);
            data.MaxLoadSpeed = new NullablePinnableDouble(LoadCharacteristic[0].MaxSpeed.Value,
            LoadCharacteristic[0].MaxSpeed.IsEditable,
            LoadCharacteristic[0].MaxSpeed.IsPinVisible,
            LoadCharacteristic[0].MaxSpeed.IsValid,
            LoadCharacteristic[0].MaxSpeed.IsEdited,
            LoadCharacteristic[0].MaxSpeed.Significance,
            LoadCharacteristic[0].MaxSpeed.ValidationProperty,
            LoadCharacteristic[0].MaxSpeed.MinValue,
            LoadCharacteristic[0].MaxSpeed.MaxValue);

            double? value = LoadCharacteristic[0].MinSpeed.Value;
            data.MinLoadSpeed = new NullablePinnableDouble(value,
                LoadCharacteristic[0].MinSpeed.IsEditable,
                LoadCharacteristic[0].MinSpeed.IsPinVisible,
                LoadCharacteristic[0].MinSpeed.IsValid,
                LoadCharacteristic[0].MinSpeed.IsEdited,
                LoadCharacteristic[0].MinSpeed.Significance,
                LoadCharacteristic[0].MinSpeed.ValidationProperty,
                LoadCharacteristic[0].MinSpeed.MinValue,
                LoadCharacteristic[0].MinSpeed.MaxValue);

            value = LoadCharacteristic[0].CornerSpeed.Value;
            data.CornerLoadSpeed = new NullablePinnableDouble(value,
            LoadCharacteristic[0].CornerSpeed.IsEditable,
            LoadCharacteristic[0].CornerSpeed.IsPinVisible,
            LoadCharacteristic[0].CornerSpeed.IsValid,
            LoadCharacteristic[0].CornerSpeed.IsEdited,
            LoadCharacteristic[0].CornerSpeed.Significance,
            LoadCharacteristic[0].CornerSpeed.ValidationProperty,
            LoadCharacteristic[0].CornerSpeed.MinValue,
            LoadCharacteristic[0].CornerSpeed.MaxValue);
            data.OverloadPowerAtCornerLoadSpeed = new NullablePinnableDouble(LoadCharacteristic[0].CornerOverloadPower.Value,
                LoadCharacteristic[0].CornerOverloadPower.IsEditable,
                LoadCharacteristic[0].CornerOverloadPower.IsPinVisible,
                LoadCharacteristic[0].CornerOverloadPower.IsValid,
                LoadCharacteristic[0].CornerOverloadPower.IsEdited,
                LoadCharacteristic[0].CornerOverloadPower.Significance,
                LoadCharacteristic[0].CornerOverloadPower.ValidationProperty,
                LoadCharacteristic[0].CornerOverloadPower.MinValue,
                LoadCharacteristic[0].CornerOverloadPower.MaxValue);
            data.OverloadTorqueAtCornerLoadSpeed = new NullablePinnableDouble(LoadCharacteristic[0].CornerOverloadTorque.Value,
                LoadCharacteristic[0].CornerOverloadTorque.IsEditable,
                LoadCharacteristic[0].CornerOverloadTorque.IsPinVisible,
                LoadCharacteristic[0].CornerOverloadTorque.IsValid,
                LoadCharacteristic[0].CornerOverloadTorque.IsEdited,
                LoadCharacteristic[0].CornerOverloadTorque.Significance,
                LoadCharacteristic[0].CornerOverloadTorque.ValidationProperty,
                LoadCharacteristic[0].CornerOverloadTorque.MinValue,
                LoadCharacteristic[0].CornerOverloadTorque.MaxValue);
            data.OverloadPowerAtMaxLoadSpeed = new NullablePinnableDouble(LoadCharacteristic[0].MaxOverloadPower.Value,
                LoadCharacteristic[0].MaxOverloadPower.IsEditable,
                LoadCharacteristic[0].MaxOverloadPower.IsPinVisible,
                LoadCharacteristic[0].MaxOverloadPower.IsValid,
                LoadCharacteristic[0].MaxOverloadPower.IsEdited,
                LoadCharacteristic[0].MaxOverloadPower.Significance,
                LoadCharacteristic[0].MaxOverloadPower.ValidationProperty,
                LoadCharacteristic[0].MaxOverloadPower.MinValue,
                LoadCharacteristic[0].MaxOverloadPower.MaxValue);
            data.OverloadTorqueAtMaxLoadSpeed = new NullablePinnableDouble(LoadCharacteristic[0].MaxOverloadTorque.Value,
                LoadCharacteristic[0].MaxOverloadTorque.IsEditable,
                LoadCharacteristic[0].MaxOverloadTorque.IsPinVisible,
                LoadCharacteristic[0].MaxOverloadTorque.IsValid,
                LoadCharacteristic[0].MaxOverloadTorque.IsEdited,
                LoadCharacteristic[0].MaxOverloadTorque.Significance,
                LoadCharacteristic[0].MaxOverloadTorque.ValidationProperty,
                LoadCharacteristic[0].MaxOverloadTorque.MinValue,
                LoadCharacteristic[0].MaxOverloadTorque.MaxValue);
            data.LoadCharacteristicInputType = LoadCharacteristic[0].InputType;
            // The stored integer is cast back to CharacteristicType, the reverse of the (int) cast
            // made in RefreshLoadCharacteristicData.
            data.CharacteristicType = (CharacteristicType)SelectedLoadCharacteristic;
            data.IsValid = LoadCharacteristic[0].IsValid;
            // The table model supplies the additional load points, so their edits are included in
            // every full save.
            data.AdditionalLoadPoints = FurtherLoadPointsModel.GetLoadPointData();
            return data;
        }

        /// <summary>
        /// The main units come from this view model's properties. The further-load-point units are
        /// read from the table model rather than from this view model's FurtherLoadPoints*
        /// properties, so the table's current choice is what gets saved.
        /// </summary>
        private LoadCharacteristicEditorUnits PackUnits()
        {
            var units = new LoadCharacteristicEditorUnits
            {
                BaseLoadPowerUnit = PowerUnit,
                MinLoadSpeedUnit = MinSpeedUnit,
                CornerLoadSpeedUnit = CornerSpeedUnit,
                MaxLoadSpeedUnit = MaxSpeedUnit,
                BaseLoadTorqueUnit = TorqueUnit,
                OverloadPowerAtCornerLoadSpeedUnit = OverloadCornerPowerUnit,
                OverloadTorqueAtCornerLoadSpeedUnit = OverloadCornerTorqueUnit,
                OverloadPowerAtMaxLoadSpeedUnit = OverloadMaxPowerUnit,
                OverloadTorqueAtMaxLoadSpeedUnit = OverloadMaxTorqueUnit,
                FurtherLoadPointsBaseTorqueUnit = FurtherLoadPointsModel.BaseLoadTorqueUnit,
                FurtherLoadPointsBasePowerUnit = FurtherLoadPointsModel.BaseLoadPowerUnit,
                FurtherLoadPointsOverloadTorqueUnit = FurtherLoadPointsModel.OverloadTorqueUnit,
                FurtherLoadPointsOverloadPowerUnit = FurtherLoadPointsModel.OverloadPowerUnit,
                FurtherLoadPointsLoadSpeedUnit = FurtherLoadPointsModel.LoadSpeedUnit
            };
            return units;
        }

        #endregion Local helper methods for packing and unpacking data

        #region Implementation of the ISizerFocusableComposition interface

        public void OnFocusLost(Tuple<int, string> item)
        {
            // Blank or whitespace text skips the save entirely. Any other text triggers a full
            // save of the data set.
            if (string.IsNullOrWhiteSpace(item.Item2))
                return;
            SaveLoadCharacteristicData(GetLoadCharacteristicData());
        }

        public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
        {
            this.CheckPressedKey(e);
        }

        /// <summary>
        /// Accepts letters and top-row digits, because D0 through Z is one contiguous range in the
        /// WPF Key enumeration. It also accepts numpad digits, both minus keys, comma, period and
        /// the numpad decimal. Every other key returns false.
        /// </summary>
        private bool CheckPressedKey(KeyEventArgs e)
        {
            if (e.Key >= Key.D0 && e.Key <= Key.Z || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 || e.Key == Key.OemMinus || e.Key == Key.Subtract || e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                return true;
            }
            return false;
        }

        public void OnDragDropExecuted(int columnIndex)
        {
            // Any column drag-drop saves the whole data set, including the table's load points.
            SaveLoadCharacteristicData(GetLoadCharacteristicData());
        }

        public void OnGetFocus(Tuple<int, string> item)
        {
            
        }
        #endregion

        #region further load points

        /// <summary>
        /// Read-only table model for additional load points, created in the constructor and shared
        /// with the packing and refresh code.
        /// </summary>
        public LoadPointTableModel FurtherLoadPointsModel { get; }

        private void OnLoadPointsDataChanged(object sender, EventArgs e)
        {
            // A data change in the table saves everything, including the fields at index 0, not
            // only the load points.
            SaveLoadCharacteristicData(GetLoadCharacteristicData());
        }

        private void OnLoadPointsUnitChanged(object sender, EventArgs e)
        {
            // A unit change in the table saves units through PackUnits, which reads the table's
            // units directly.
            SaveUnits();
        }

        #endregion further load points
    }
}
