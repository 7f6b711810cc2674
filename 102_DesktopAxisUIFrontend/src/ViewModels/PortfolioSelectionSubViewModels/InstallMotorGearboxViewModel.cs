/*
 * Drives the installation, motor and gearbox tile choices for one axis. Each tile is a
 * TileStateViewModel. A click reruns the controller's state machine, and when the controller
 * raises TileStatesChanged, OnUpdateTiles copies the resulting portfolio state, the enabled tiles
 * and the ALM regulation mode back into the tiles and properties. Switching between single axis,
 * coupled single axis and multi axis first asks for confirmation through IMultiAxisDialogs, and
 * only then flips the two tiles and reruns the state machine. A separate ControllerVoltageChange
 * event refreshes the DC link voltage text. Initialize subscribes to both events before the
 * controller starts, and Deinitialize removes them.
 */
namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    using System;
    using System.Collections.ObjectModel;

    using Microsoft.Practices.Prism.Mvvm;

    using Desktop.Axis.UI.Backend.PortfolioControllers;
    using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
    using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
    using Desktop.Axis.UI.Backend.StateMachineBackend;
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.UI.Frontend;
    using Desktop.Common.UI.Mvvm;
    using Desktop.Multiaxis.UI.Interfaces;

    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.Infrastructure.Globalization;

    using System.Windows.Input;

    using Desktop.Common.UI.Backend.Controller;

    using Microsoft.Practices.Prism.Commands;
    using Siemens.Sizer.UnitHandling.Ids;

    public class InstallMotorGearboxViewModel : BindableBase, IViewModel, IStateMachineViewModel
    {
        private readonly IInstallMotorGearboxController _controller;
        private readonly IUnitGlobalization _unitGlobalization;
        private readonly ISizerGlobalization _sizerGlobalization;

        private int _almRegulation;
        private string _calculatedDcLinkVoltage;
        private bool _tileChangeCanBeFired;
        private bool _isGearedSolution;

        private readonly IMultiAxisDialogs _multiAxisDialogs;
        /// <summary>
        /// Read from the axis once at construction and passed to every confirmation dialog; it is
        /// null when the axis is null.
        /// </summary>
        private readonly string _axisId;

        /// <summary>
        /// Read from the controller on every get; nothing in this class raises a change for it, so
        /// the view sees a new value only when it reads the property again.
        /// </summary>
        public bool IsCuaUnderMultiAxisInfoVisible => _controller.IsCuaUnderMultiAxisInfoVisible;
        public TileStateViewModel SingleAxis { get; }
        public TileStateViewModel SingleCabinet { get; }
        public TileStateViewModel SingleMotorMounted { get; }
        public TileStateViewModel SingleWallMounted { get; }
        public TileStateViewModel SingleWallMountedSystem { get; }
        public TileStateViewModel SingleWallMountedDistributed { get; }
        public TileStateViewModel CoupledSingleAxis { get; }
        public TileStateViewModel MultiAxis { get; }
        public TileStateViewModel MultiAlm { get; }
        public TileStateViewModel MultiBlm { get; }
        public TileStateViewModel MultiSlm { get; }
        public TileStateViewModel MotorThreePhase { get; }
        public TileStateViewModel MotorMainsAtConverter { get; }
        public TileStateViewModel MotorConverterDuty { get; }
        public TileStateViewModel MotorServo { get; }
        public TileStateViewModel MotorSpindle { get; }
        public TileStateViewModel MotorSpindleCompact { get; }
        public TileStateViewModel MotorSpindleBuiltin { get; }
        public TileStateViewModel MotorTorque { get; }
        public TileStateViewModel MotorTorqueComplete { get; }
        public TileStateViewModel MotorTorqueBuiltin { get; }
        public TileStateViewModel MotorLinear { get; }
        public TileStateViewModel MotorAlien { get; }
        public TileStateViewModel GearboxNo { get; }
        public TileStateViewModel GearboxStandard { get; }
        public TileStateViewModel GearboxStandardDirect { get; }
        public TileStateViewModel GearboxStandardAdapter { get; }
        public TileStateViewModel GearboxPlanetary { get; }
        /// <summary>
        /// Set in OnUpdateTiles to true whenever the GearboxNo tile is not checked.
        /// </summary>
        public bool IsGearedSolution
        {
            get => _isGearedSolution;
            set => SetProperty(ref _isGearedSolution, value);
        }

        public ObservableCollection<string> RegulationModes { get; }
        /// <summary>
        /// Views this instance through IStateMachineViewModel so OnUpdateTiles can reach
        /// UpdateFromProject, SetEnabledTiles and GearboxNo through the interface.
        /// </summary>
        private IStateMachineViewModel _thisStateVm => this;

        /// <summary>
        /// Holds an index, not the mode itself. Setting a different value converts it with
        /// PortfolioEnumConverter.IndexToAlmRegulationMode and saves it through the controller.
        /// SetProperty returns false for an unchanged value, so writing the same index again saves
        /// nothing.
        /// </summary>
        public int SelectedAlmRegulationMode
        {
            get => _almRegulation;

            set
            {
                if (SetProperty(ref _almRegulation, value))
                {
                    var alm = PortfolioEnumConverter.IndexToAlmRegulationMode(value);
                    _controller.SaveAlmRegulationMode(alm);
                }
            }
        }

        public ICommand TileCheckedCommand { get; }
        public ICommand SingleAxisCheckedCommand { get; }
        public ICommand MultiAxisCheckedCommand { get; }
        public ICommand CoupledAxisCheckedCommand { get; }

        public bool TileChangeCanBeFired
        {
            get => _tileChangeCanBeFired;
            set => SetProperty(ref _tileChangeCanBeFired, value);
        }

        public string CalculatedDcLinkVoltage
        {
            get => _calculatedDcLinkVoltage;

            set => SetProperty(ref _calculatedDcLinkVoltage, value);
        }

        public InstallMotorGearboxViewModel(IAxis axis,
                                            IAxisTransformController transformController,
                                            IUnitGlobalization unitGlobalization,
                                            ISizerGlobalization sizerGlobalization,
                                            IFeatureToggleState featureToggleState,
                                            IChangeObserver changeObserver,
                                            IMultiAxisDialogs multiAxisDialogs)
        {
            _controller = new InstallMotorGearboxController(axis, transformController, featureToggleState, this, changeObserver);
            _unitGlobalization = unitGlobalization;
            _sizerGlobalization = sizerGlobalization;
            _multiAxisDialogs = multiAxisDialogs;
            _axisId = axis?.Id;

            TileCheckedCommand = new DelegateCommand(OnTileChecked);
            SingleAxisCheckedCommand = new DelegateCommand(SingleAxisChecked); 
            CoupledAxisCheckedCommand = new DelegateCommand(CoupledSingleAxisChecked); 
            MultiAxisCheckedCommand = new DelegateCommand(MultiAxisChecked); 

            // Copied once from the controller's possible values at construction and not refreshed
            // afterwards.
            RegulationModes = new ObservableCollection<string>(_controller.InstallationPossibleValues.RegulationModes);
            // Only SingleAxis, SingleCabinet, MotorThreePhase and GearboxNo are built with true;
            // every other tile uses the parameterless constructor.
            SingleAxis = new TileStateViewModel(true);
            SingleCabinet = new TileStateViewModel(true);
            SingleMotorMounted = new TileStateViewModel();
            SingleWallMounted = new TileStateViewModel();
            SingleWallMountedSystem = new TileStateViewModel();
            SingleWallMountedDistributed = new TileStateViewModel();
            CoupledSingleAxis = new TileStateViewModel();
            MultiAxis = new TileStateViewModel();
            MultiAlm = new TileStateViewModel();
            MultiBlm = new TileStateViewModel();
            MultiSlm = new TileStateViewModel();
            MotorThreePhase = new TileStateViewModel(true);
            MotorMainsAtConverter = new TileStateViewModel();
            MotorConverterDuty = new TileStateViewModel();
            MotorServo = new TileStateViewModel();
            MotorSpindle = new TileStateViewModel();
            MotorSpindleCompact = new TileStateViewModel();
            MotorSpindleBuiltin = new TileStateViewModel();
            MotorTorque = new TileStateViewModel();
            MotorTorqueBuiltin = new TileStateViewModel();
            MotorTorqueComplete = new TileStateViewModel();
            MotorLinear = new TileStateViewModel();
            MotorAlien = new TileStateViewModel();
            GearboxNo = new TileStateViewModel(true);
            GearboxStandard = new TileStateViewModel();
            GearboxStandardDirect = new TileStateViewModel();
            GearboxStandardAdapter = new TileStateViewModel();
            GearboxPlanetary = new TileStateViewModel();
        }
        
        /// <summary>
        /// Coming from coupled single axis or multi axis, asks the matching dialog. Only a true
        /// answer swaps the tiles and reruns the state machine; a refusal leaves both tiles as they
        /// were. If neither of those tiles is checked, nothing happens.
        /// </summary>
        private void SingleAxisChecked()
        {
            if (CoupledSingleAxis.IsChecked)
            {
                if (_multiAxisDialogs.CoupledSingleAxisToSingleAxisDialog(_axisId))
                    SwitchTile(CoupledSingleAxis, SingleAxis);
            }
            else if (MultiAxis.IsChecked)
            {
                if (_multiAxisDialogs.MultiAxisToSingleAxisDialog(_axisId))
                    SwitchTile(MultiAxis, SingleAxis);
            }
        }
        /// <summary>
        /// Multi axis cannot change directly into coupled single axis: with MultiAxis checked only
        /// a warning is shown and no tile changes. From single axis the user must confirm before
        /// the switch.
        /// </summary>
        private void CoupledSingleAxisChecked()
        {
            if (MultiAxis.IsChecked)
            {
                _multiAxisDialogs.ShowWarningMessage();
            }
            else if (SingleAxis.IsChecked)
            {
                if (_multiAxisDialogs.SingleAxisToCoupledSingleAxisDialog(_axisId))
                    SwitchTile(SingleAxis, CoupledSingleAxis);
            }
        }
        
        /// <summary>
        /// Mirrors CoupledSingleAxisChecked: from coupled single axis only a warning appears, so
        /// moving between coupled and multi axis always passes through single axis.
        /// </summary>
        private void MultiAxisChecked()
        {
            if (CoupledSingleAxis.IsChecked)
            {
                _multiAxisDialogs.ShowWarningMessage();
            }
            else if (SingleAxis.IsChecked)
            {
                if (_multiAxisDialogs.SingleAxisToMultiAxisDialog(_axisId))
                    SwitchTile(SingleAxis, MultiAxis);
            }
        }
        /// <summary>
        /// Reruns the controller's state machine with no confirmation step, unlike the axis-type
        /// handlers above.
        /// </summary>
        private void OnTileChecked()
        {
            _controller.CallStateMachine();
        }

        /// <summary>
        /// Unsubscribes before the controller is torn down, so no event raised during its
        /// Deinitialize reaches this view model.
        /// </summary>
        public void Deinitialize()
        {
            _controller.TileStatesChanged -= OnUpdateTiles;
            _controller.ControllerVoltageChange -= this.OnUpdateVoltage;
            _controller.Deinitialize();
        }

        /// <summary>
        /// The subscriptions come first so that tile and voltage events raised by Initialize or
        /// CallInitialStateMachine already reach the handlers. The ALM mode is written to the
        /// backing field, not the property, so loading it neither saves it back nor raises a
        /// change.
        /// </summary>
        public void Initialize()
        {
            _controller.TileStatesChanged += OnUpdateTiles;
            _controller.ControllerVoltageChange += OnUpdateVoltage;
            _almRegulation = (int)_controller.GetAlmRegulationMode();
            _controller.Initialize();
            _controller.CallInitialStateMachine();
        }

        /// <summary>
        /// Assigning SelectedAlmRegulationMode through the property means a mode that differs from
        /// the current index is saved to the controller again, while an equal one is ignored.
        /// </summary>
        private void OnUpdateTiles(object sender, EventArgs e)
        {
            _thisStateVm.UpdateFromProject(_controller.ResultPortfolioState);
            _thisStateVm.SetEnabledTiles(_controller.EnabledTiles);

            SelectedAlmRegulationMode = (int)_controller.GetAlmRegulationMode();
            IsGearedSolution = !_thisStateVm.GearboxNo.IsChecked;
        }

        private void OnUpdateVoltage(object sender, EventArgs e)
        {
            CalculatedDcLinkVoltage = CreateDcLinkVoltageText(_controller.CalculatedDcLinkVoltage);
        }

        /// <summary>
        /// NaN from the controller means no voltage is available; the translated ID_NotAvailable
        /// text is shown instead of a number.
        /// </summary>
        private string CreateDcLinkVoltageText(double calculatedVoltage)
        {
            if (double.IsNaN(calculatedVoltage))
                return _sizerGlobalization.GetTranslatedText("ID_NotAvailable", true);

            return TranslateVoltageWithUnit(calculatedVoltage);
        }

        /// <summary>
        /// Converts the voltage to the unit the unit globalization picks within ELECTRIC_POTENTIAL
        /// and translates that unit's text. It formats the converted value with SZDouble and the
        /// argument 3, then joins value and unit with one space.
        /// </summary>
        private string TranslateVoltageWithUnit(double calculatedVoltage)
        {
            var tuple = _unitGlobalization.ConvertValueToOptimalUnit(calculatedVoltage, UnitGroupId.ELECTRIC_POTENTIAL);

            // The tuple holds the converted value and the id of the unit that was chosen.
            var (convertedValue, resultUnitId) = tuple;
            var unitText = _unitGlobalization.GetUnitText(resultUnitId);
            var translatedUnit = _sizerGlobalization.GetTranslatedText(unitText, true);

            var szStr = new Siemens.Sizer.Significance.SZDouble(convertedValue, 3);

            return $"{szStr} {translatedUnit}";
        }

        /// <summary>
        /// Both flags are set before the state machine runs, so it sees the final pair of checked
        /// states.
        /// </summary>
        private void SwitchTile(TileStateViewModel fromTile, TileStateViewModel toTile)
        {
            fromTile.IsChecked = false;
            toTile.IsChecked = true;

            _controller.CallStateMachine();
        }
    }
}
