/*
 * Edits a transmission as two fixed gear rows (load side and motor side), plus the units for
 * inertia and friction torque. Initialize subscribes to the GearController's GearDataChanged event
 * and starts the controller. It then copies the current Transmission into the rows, builds
 * tooltips and validates. When the controller reports a change, the view model takes the
 * controller's gear data as its transmission and reloads the rows. Losing focus in the table
 * validates the rows and sends them back through TransmissionConverter to the controller.
 * Deinitialize removes the event handler and shuts the controller down, so it should pair with
 * each Initialize.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.ToolTip;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Desktop.Load.UI.Frontend.MechanicalSystems
{
    public class TransmissionViewModel : ToolTipViewModelBase, IViewModel, ISizerFocusableComposition
    {
        private UnitId _momentOfInertiaUnit;
        private UnitId _frictionTorqueUnit;
        private ISizerGlobalization _sizerGlobalization;
        /// <summary>
        /// Replaced whenever the controller raises GearDataChanged, so SaveUnits writes into the
        /// latest object received from the controller.
        /// </summary>
        private Transmission _transmission;
        private ITransmission _adapter;
        private GearController _gearController;
        private readonly IChangeObserver _changeObserver;

        #region Properties
        public List<SerializableKeyValuePair<object, string>> GearTypeList { get; }
        public BindingList<GearViewModel> Gears { get; set; }
        #endregion Properties

        #region Constructor
        public TransmissionViewModel(
            ITransmission adapter,
            Transmission transmission,
            ISizerGlobalization globalization,
            IChangeObserver changeObserver)
        {
            _sizerGlobalization = globalization;
            _transmission = transmission;
            _adapter = adapter;
            _changeObserver = changeObserver;

            // Shares the adapter and change observer passed to this view model, and carries gear
            // data in both directions.
            _gearController = new GearController(_adapter, _changeObserver);

            // Each entry pairs the enum name as a string with a resource key for its display text.
            GearTypeList = new List<SerializableKeyValuePair<object, string>>
            {
                new SerializableKeyValuePair<object, string>(TransmissionTypes.None.ToString(), "ID_Mechanics_Gearbox_None"),
                new SerializableKeyValuePair<object, string>(TransmissionTypes.SimpleGear.ToString(), "ID_Mechanics_Gearbox_GeneralGearbox")
            };
            OnPropertyChanged(() => GearTypeList);

            // The rows are created here and kept for the object's lifetime; loading overwrites
            // their properties rather than replacing them.
            Gears = new BindingList<GearViewModel>
            {
                new GearViewModel(),
                new GearViewModel()
            };
            // Row 0 is the load-side gear and row 1 the motor-side gear; the Index values match
            // the positions in the list.
            Gears[0].HeaderText = "ID_GearRatio_NearLoad";
            Gears[0].Index = 0;
            Gears[1].HeaderText = "ID_GearRatio_NearMotor";
            Gears[1].Index = 1;
        }
        #endregion Constructor

        public UnitId MomentOfInertiaUnit
        {
            get
            {
                return _momentOfInertiaUnit;
            }
            set
            {
                SetProperty(ref _momentOfInertiaUnit, value);
                // The key matches the tooltip and unit keys used in InitToolTip and SaveUnits.
                this.OnUnitChanged("Inertia", value);
            }
        }

        public UnitId FrictionTorqueUnit
        {
            get
            {
                return _frictionTorqueUnit;
            }
            set
            {
                SetProperty(ref _frictionTorqueUnit, value);
                this.OnUnitChanged("FrictionTorque", value);
            }
        }
        #region Methods
        private void SaveTransmission()
        {
            // Builds transmission data from the rows' current values and hands it to the
            // controller to store.
            var transData = TransmissionConverter.SaveTransmission(this);
            _gearController.SaveGearData(transData);
        }

        public void Initialize()
        {
            _gearController.GearDataChanged += _gearController_GearDataChanged;
            _gearController.Initialize();
            // Loading runs before InitToolTip, so the Inertia and FrictionTorque tooltip entries
            // get the units just loaded rather than unset ones.
            LoadTransmission();
            InitToolTip();
            UpdateToolTips();
            DoValidation();
        }

        private void _gearController_GearDataChanged(object sender, EventArgs e)
        {
            // The controller's copy becomes the source of truth, and the rows are refreshed from
            // it.
            _transmission = _gearController.GetGearData();
            LoadTransmission();
        }

        public void LoadTransmission(Transmission transmission)
        {
            // The converter builds a temporary view model; only its units and per-gear values are
            // copied, by position, into the existing rows.
            var data = TransmissionConverter.ConvertToTransmissionViewModel(_adapter, transmission, _sizerGlobalization, _changeObserver);

            FrictionTorqueUnit = data.FrictionTorqueUnit;
            MomentOfInertiaUnit = data.MomentOfInertiaUnit;

            for (int i = 0; i < data.Gears.Count; i++)
            {
                Gears[i].Name = data.Gears[i].Name;
                Gears[i].Efficiency = data.Gears[i].Efficiency;
                Gears[i].FrictionTorque = data.Gears[i].FrictionTorque;
                Gears[i].Inertia = data.Gears[i].Inertia;
                Gears[i].InputOutputRatio = data.Gears[i].InputOutputRatio;
                // Limits are refreshed after the new values are copied and before the gear type is
                // selected.
                Gears[i].SetMinMax();
                Gears[i].SelectedGearType = data.Gears[i].SelectedGearType;
            }

            // Tooltips are rebuilt because the units may have changed.
            UpdateToolTips();
        }

        private void LoadTransmission()
        {
            LoadTransmission(_transmission);
        }
        public void Deinitialize()
        {
            _gearController.GearDataChanged -= _gearController_GearDataChanged;
            _gearController.Deinitialize();
        }
        #endregion Methods

        #region input handling actions
        public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Validation runs first, so the IsValid flags reflect the edited values before the rows
        /// are converted and saved.
        /// </summary>
        public void OnFocusLost(Tuple<int, string> item)
        {
            DoValidation();
            SaveTransmission();
        }

        /// <summary>
        /// A field with no value counts as valid. Otherwise, the value must lie within its own
        /// MinValue and MaxValue, both ends included. For example, with limits 0 and 1, a value of
        /// 1 is valid and 1.2 is not.
        /// </summary>
        private void DoValidation()
        {
            foreach (var gear in Gears)
            {
                gear.InputOutputRatio.IsValid = !gear.InputOutputRatio.Value.HasValue || (gear.InputOutputRatio.Value >= gear.InputOutputRatio.MinValue && gear.InputOutputRatio.Value <= gear.InputOutputRatio.MaxValue);
                gear.Efficiency.IsValid = !gear.Efficiency.Value.HasValue || (gear.Efficiency.Value >= gear.Efficiency.MinValue && gear.Efficiency.Value <= gear.Efficiency.MaxValue);
                gear.Inertia.IsValid = !gear.Inertia.Value.HasValue || (gear.Inertia.Value >= gear.Inertia.MinValue && gear.Inertia.Value <= gear.Inertia.MaxValue);
                gear.FrictionTorque.IsValid = !gear.FrictionTorque.Value.HasValue || (gear.FrictionTorque.Value >= gear.FrictionTorque.MinValue && gear.FrictionTorque.Value <= gear.FrictionTorque.MaxValue);
            }
        }

        public void OnGetFocus(Tuple<int, string> item)
        {
        }

        public void OnDragDropExecuted(int columnIndex)
        {
        }
        #endregion input handling actions

        #region Tooltip
        protected override void InitToolTip()
        {
            // The ratio and efficiency entries have no unit. Inertia and friction torque pair a
            // quantity with the unit chosen at the time of this call.
            ToolTipInfos.Add("InputOutputRatio", new ToolTipInfo(UnitId.NoUnitId, UnitId.NoUnitId, "ID_GearRatio_GearRatioInputOutput"));
            ToolTipInfos.Add("Efficiency", new ToolTipInfo(UnitId.NoUnitId, UnitId.NoUnitId, "ID_GearRatio_GearboxEfficiency"));
            ToolTipInfos.Add("Inertia", new ToolTipInfo(UnitId.MOMENTOFINERTIA, MomentOfInertiaUnit, "ID_GearRatio_MomentOfInertia"));
            ToolTipInfos.Add("FrictionTorque", new ToolTipInfo(UnitId.TORQUE, FrictionTorqueUnit, "ID_GearRatio_FrictionTorque"));
        }
        protected override void UpdateToolTips()
        {
            // Every row gets a tooltip for each of the four fields, built in the current culture.
            foreach (var gear in Gears)
            {
                gear.InputOutputRatio.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("InputOutputRatio"));
                gear.Efficiency.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("Efficiency"));
                gear.Inertia.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("Inertia"));
                gear.FrictionTorque.BuildToolTip(_sizerGlobalization, _sizerGlobalization.GetCurrentCulture(), GetToolTipInfo("FrictionTorque"));
            }
        }
        /// <summary>
        /// The key is ignored, and all tooltips are rebuilt.
        /// </summary>
        protected override void UpdateToolTips(string key)
        {
            UpdateToolTips();
        }
        #endregion Tooltip

        #region SaveUnits
        protected override void SaveUnits()
        {
            // An unset unit is skipped, so it never overwrites a unit already stored on the
            // transmission.
            if (MomentOfInertiaUnit != UnitId.NoUnitId)
            {
                _transmission.Units["Inertia"] = MomentOfInertiaUnit;
            }
            if (FrictionTorqueUnit != UnitId.NoUnitId)
            {
                _transmission.Units["FrictionTorque"] = FrictionTorqueUnit;
            }
        }

        #endregion SaveUnits
    }
}
