/*
 * Shows the cable connections of one axis and rebuilds them whenever the controller reports a
 * change. Initialize subscribes to the controller's AxisCableConnectionChanged event, and every
 * event runs UpdateAxisCableConnection. That method tears down the old connection view models,
 * copies the axis state, and creates a new view model for each visible connection: power, signal,
 * brake, temperature and two direct measurement systems. SelectCableConnectionViewModel picks the
 * subclass for each connection by testing the controller's state with a chain of predicates, and
 * the first one that matches wins. Each created view model gets a delegate to
 * OpenPowerConnectionSelectionDialog, which shows the modal selection popup for the given
 * connection type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.WpfDesignerHelper;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Desktop.Common.UI.Backend;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Cable.DomainModel.ConnectionSelection;
using SignalConnectionType = Shared.Cable.DomainModel.SignalConnectionType;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    /// <summary>
    /// BindableBase's SetProperty raises a change notification only when the new value differs from
    /// the stored one, and returns whether it changed. The IsPending and ErrorOccurred setters use
    /// that return value to skip recomputing the derived visibility flags.
    /// </summary>
    public sealed class AxisCableConnectionViewModel : BindableBase, IViewModel
    {
        /// <summary>
        /// The only instance created is OpenPowerConnectionSelectionDialog. It returns false when
        /// the power dialog controller refuses to open, and true once the modal popup has been
        /// shown.
        /// </summary>
        public delegate bool OpenDialogDelegate(CableConnectionType cableConnectionType);

        /// <summary>
        /// These connection visibilities are recomputed on every update from controller
        /// availability and the pending and error state. They start at the default Visibility value
        /// until the first update.
        /// </summary>
        private Visibility _isPowerConnectionVisible;
        private Visibility _isSignalConnectionVisible;
        private Visibility _isTemperatureConnectionVisible;
        private Visibility _isBrakeConnectionVisible;
        /// <summary>
        /// The two direct measurement system flags fall back to Hidden instead of Collapsed, so
        /// their slots keep their layout space when empty.
        /// </summary>
        private Visibility _isFirstDirectMachineEncoderConnectionVisible;
        private Visibility _isSecondDirectMachineEncoderConnectionVisible;

        /// <summary>
        /// Pending and error state feed ShowAxisMotorDevice and ShowAxisConverterDevice. While
        /// either is true, the devices are not shown.
        /// </summary>
        private bool _isPending;
        private bool _errorOccurred;
        private bool _showAxisMotorDevice;
        private bool _showAxisConverterDevice;
        private string _axisName;
        private string _axisTooltip;
        private bool _forceVentilationConnectionVisible;

        /// <summary>
        /// Each connection view model is null whenever its connection is not shown. All six are
        /// deinitialized and replaced on every controller change.
        /// </summary>
        private CompleteCableConnectionViewModel _powerConnectionViewModel;
        private CompleteCableConnectionViewModel _signalConnectionViewModel;
        private CompleteCableConnectionViewModel _brakeConnectionViewModel;
        private CompleteCableConnectionViewModel _temperatureConnectionViewModel;
        private CompleteCableConnectionViewModel _firstDirectMachineEncoderConnectionViewModel;
        private CompleteCableConnectionViewModel _secondDirectMachineEncoderConnectionViewModel;

        /// <summary>
        /// Copied from the controller at the end of each update for binding. The command's
        /// CanExecute reads the controller directly instead.
        /// </summary>
        private bool _isAddDirectMachineEncoderCommandAvailable;

        /// <summary>
        /// Source of all axis and connection state. Its change event drives every rebuild of this
        /// view model.
        /// </summary>
        private IAxisCableConnectionController Controller { get; }
        /// <summary>
        /// Gates every dialog opening through CanOpenDialog. It is also passed to each selection
        /// dialog alongside the signal-type controller chosen for the connection.
        /// </summary>
        private IConnectionSelectionDialogController<PowerConnectionSelection> PowerConnectionSelectionDialogController { get; }
        private IConnectionSelectionDialogController<SignalConnectionSelection> SignalConnectionSelectionDialogController { get; }
        /// <summary>
        /// The brake, temperature and two DMS controllers below are chosen by connection type in
        /// OpenPowerConnectionSelectionDialog. The signal controller is the default for any other
        /// type.
        /// </summary>
        private IConnectionSelectionDialogController<SignalConnectionSelection> TemperatureConnectionSelectionDialogController { get; }
        public IConnectionSelectionDialogController<SignalConnectionSelection> BrakeConnectionSelectionDialogController { get; }
        public IConnectionSelectionDialogController<SignalConnectionSelection> Dms1ConnectionSelectionDialogController { get; }
        public IConnectionSelectionDialogController<SignalConnectionSelection> Dms2ConnectionSelectionDialogController { get; }
        /// <summary>
        /// Handed to every connection view model and every selection dialog this class creates.
        /// </summary>
        private ISizerGlobalization SizerGlobalization { get; }
        /// <summary>
        /// Shows the connection selection popup modally. It is also given to the view models that
        /// receive a product migrator.
        /// </summary>
        private ISizerPluginPopUpService PopUpService { get; }
        public ISizerNavigationService NavigationService { get; }
        public ISizerNavigator SizerNavigator { get; }
        public IProject Project { get; }
        public IAxis Axis { get; }
        /// <summary>
        /// Supplies product migrators for the analogue-with-cable and SMC connection view models,
        /// each built for the current Axis.
        /// </summary>
        public ICableProductMigratorFactory CableProductMigratorFactory { get; }

        /// <summary>
        /// Starts as true. The first update sets it from the power connection controller, or to
        /// false if either the controller or its power connection controller is null.
        /// </summary>
        private bool _hasCabinetWall = true;
        public bool HasCabinetWall
        {
            get => _hasCabinetWall;
            set => SetProperty(ref _hasCabinetWall, value);
        }
        /// <summary>
        /// Plain property without change notification. It is set before IsPending and ErrorOccurred
        /// in each update, so that the derived converter flag uses the current value.
        /// </summary>
        private bool IsDriveSystemMotorMountedAxis { get; set; }
        public Visibility IsPowerConnectionVisible
        {
            get => _isPowerConnectionVisible;
            set => SetProperty(ref _isPowerConnectionVisible, value);
        }
        public Visibility IsSignalConnectionVisible
        {
            get => _isSignalConnectionVisible;
            set => SetProperty(ref _isSignalConnectionVisible, value);
        }
        public Visibility IsTemperatureConnectionVisible
        {
            get => _isTemperatureConnectionVisible;
            set => SetProperty(ref _isTemperatureConnectionVisible, value);
        }
        public Visibility IsBrakeConnectionVisible
        {
            get => _isBrakeConnectionVisible;
            set => SetProperty(ref _isBrakeConnectionVisible, value);
        }
        public Visibility IsFirstDirectMachineEncoderConnectionVisible
        {
            get => _isFirstDirectMachineEncoderConnectionVisible;
            set => SetProperty(ref _isFirstDirectMachineEncoderConnectionVisible, value);
        }
        public Visibility IsSecondDirectMachineEncoderConnectionVisible
        {
            get => _isSecondDirectMachineEncoderConnectionVisible;
            set => SetProperty(ref _isSecondDirectMachineEncoderConnectionVisible, value);
        }
        public bool IsPending
        {
            get => _isPending;
            set
            {
                // The show flags are only recomputed when the value actually changes. For example,
                // with no error and a motor-mounted axis, switching pending to false shows the
                // motor device but keeps the converter hidden.
                if (SetProperty(ref _isPending, value))
                {
                    ShowAxisMotorDevice = !ErrorOccurred && !IsPending;
                    ShowAxisConverterDevice = !IsPending && !ErrorOccurred && !IsDriveSystemMotorMountedAxis;
                }
            }
        }
        public bool ErrorOccurred
        {
            get => _errorOccurred;
            set
            {
                // Same recomputation as in IsPending, so either flag changing alone keeps both
                // device visibilities consistent.
                if (SetProperty(ref _errorOccurred, value))
                {
                    ShowAxisMotorDevice = !ErrorOccurred && !IsPending;
                    ShowAxisConverterDevice = !IsPending && !ErrorOccurred && !IsDriveSystemMotorMountedAxis;
                }
            }
        }
        public bool ShowAxisMotorDevice
        {
            get => _showAxisMotorDevice;
            set => SetProperty(ref _showAxisMotorDevice, value);
        }
        public bool ShowAxisConverterDevice
        {
            get => _showAxisConverterDevice;
            set => SetProperty(ref _showAxisConverterDevice, value);
        }
        public string AxisName
        {
            get => _axisName;
            private set => SetProperty(ref _axisName, value);
        }
        public string AxisTooltip
        {
            get => _axisTooltip;
            private set => SetProperty(ref _axisTooltip, value);
        }
        public bool ForceVentilationConnectionVisible
        {
            get => _forceVentilationConnectionVisible;
            set => SetProperty(ref _forceVentilationConnectionVisible, value);
        }
        /// <summary>
        /// Created once in the constructor from the controller's motor device controller. Unlike
        /// the connection view models, it is updated in place and never replaced.
        /// </summary>
        public CableDeviceViewModel MotorDeviceViewModel { get; }
        public CompleteCableConnectionViewModel PowerConnectionViewModel
        {
            get => _powerConnectionViewModel;
            set => SetProperty(ref _powerConnectionViewModel, value);
        }
        public CompleteCableConnectionViewModel SignalConnectionViewModel
        {
            get => _signalConnectionViewModel;
            set => SetProperty(ref _signalConnectionViewModel, value);
        }
        public CompleteCableConnectionViewModel BrakeConnectionViewModel
        {
            get => _brakeConnectionViewModel;
            set => SetProperty(ref _brakeConnectionViewModel, value);
        }
        public CompleteCableConnectionViewModel TemperatureConnectionViewModel
        {
            get => _temperatureConnectionViewModel;
            set => SetProperty(ref _temperatureConnectionViewModel, value);
        }
        public CompleteCableConnectionViewModel FirstDirectMachineEncoderConnectionViewModel
        {
            get => _firstDirectMachineEncoderConnectionViewModel;
            set => SetProperty(ref _firstDirectMachineEncoderConnectionViewModel, value);
        }
        public CompleteCableConnectionViewModel SecondDirectMachineEncoderConnectionViewModel
        {
            get => _secondDirectMachineEncoderConnectionViewModel;
            set => SetProperty(ref _secondDirectMachineEncoderConnectionViewModel, value);
        }
        public bool IsAddDirectMachineEncoderCommandAvailable
        {
            get => _isAddDirectMachineEncoderCommandAvailable;
            set => SetProperty(ref _isAddDirectMachineEncoderCommandAvailable, value);
        }
        /// <summary>
        /// Wrapped around the execute and can-execute handlers below. Its CanExecuteChanged is
        /// raised on each update, so WPF queries the controller again.
        /// </summary>
        public ICommand AddDirectMachineEncoderCommand { get; set; }
        /// <summary>
        /// Connection view models are null before the first update and after Deinitialize, so the
        /// null-conditional calls skip them. The subscription is made before Controller.Initialize,
        /// so any change the controller reports while initializing already triggers a rebuild.
        /// </summary>
        public void Initialize()
        {
            MotorDeviceViewModel.Initialize();
            PowerConnectionViewModel?.Initialize();
            BrakeConnectionViewModel?.Initialize();
            SignalConnectionViewModel?.Initialize();
            TemperatureConnectionViewModel?.Initialize();
            FirstDirectMachineEncoderConnectionViewModel?.Initialize();
            SecondDirectMachineEncoderConnectionViewModel?.Initialize();
            Controller.AxisCableConnectionChanged += OnAxisCableConnectionChanged;
            Controller.Initialize();
        }
        /// <summary>
        /// Unsubscribes first, so a late controller event cannot rebuild view models during
        /// teardown. It then shuts down the controller and the motor device, and finally the
        /// connection view models.
        /// </summary>
        public void Deinitialize()
        {
            Controller.AxisCableConnectionChanged -= OnAxisCableConnectionChanged;
            Controller.Deinitialize();
            MotorDeviceViewModel.Deinitialize();
            ClearConnectionViewModels();
        }
        /// <summary>
        /// Deinitializes every existing connection view model before dropping it. Setting the
        /// properties to null also notifies bindings that the old view models are gone.
        /// </summary>
        private void ClearConnectionViewModels()
        {
            PowerConnectionViewModel?.Deinitialize();
            BrakeConnectionViewModel?.Deinitialize();
            SignalConnectionViewModel?.Deinitialize();
            TemperatureConnectionViewModel?.Deinitialize();
            FirstDirectMachineEncoderConnectionViewModel?.Deinitialize();
            SecondDirectMachineEncoderConnectionViewModel?.Deinitialize();
            PowerConnectionViewModel = null;
            BrakeConnectionViewModel = null;
            SignalConnectionViewModel = null;
            TemperatureConnectionViewModel = null;
            FirstDirectMachineEncoderConnectionViewModel = null;
            SecondDirectMachineEncoderConnectionViewModel = null;
        }

        /// <summary>
        /// Only the controller, the power, signal, brake and temperature dialog controllers, the
        /// globalization service and the popup service are checked for null. All other arguments
        /// are stored as given.
        /// </summary>
        public AxisCableConnectionViewModel(IAxisCableConnectionController controller, 
            IConnectionSelectionDialogController<PowerConnectionSelection> powerConnectionSelectionDialogController, 
            IConnectionSelectionDialogController<SignalConnectionSelection> signalConnectionSelectionDialogController,
            IConnectionSelectionDialogController<SignalConnectionSelection> brakeConnectionSelectionDialogController,
            IConnectionSelectionDialogController<SignalConnectionSelection> temperatureConnectionSelectionDialogController,
            IConnectionSelectionDialogController<SignalConnectionSelection> dms1ConnectionSelectionDialogController,
            IConnectionSelectionDialogController<SignalConnectionSelection> dms2ConnectionSelectionDialogController,
            ISizerGlobalization sizerGlobalization, ISizerPluginPopUpService popUpService, ISizerNavigationService navigationService,
            ISizerNavigator sizerNavigator, ISizerModuleNameResolver moduleNameResolver, IProject project, IAxis axis, ICableProductMigratorFactory cableProductMigratorFactory)
        {
            Precondition.IsNotNull(controller, nameof(controller));
            Precondition.IsNotNull(powerConnectionSelectionDialogController, nameof(powerConnectionSelectionDialogController));
            Precondition.IsNotNull(signalConnectionSelectionDialogController, nameof(signalConnectionSelectionDialogController));
            Precondition.IsNotNull(brakeConnectionSelectionDialogController, nameof(brakeConnectionSelectionDialogController));
            Precondition.IsNotNull(temperatureConnectionSelectionDialogController, nameof(temperatureConnectionSelectionDialogController));
            Precondition.IsNotNull(sizerGlobalization, nameof(sizerGlobalization));
            Precondition.IsNotNull(popUpService, nameof(popUpService));

            Controller = controller;
            PowerConnectionSelectionDialogController = powerConnectionSelectionDialogController;
            SignalConnectionSelectionDialogController = signalConnectionSelectionDialogController;
            BrakeConnectionSelectionDialogController = brakeConnectionSelectionDialogController;
            TemperatureConnectionSelectionDialogController = temperatureConnectionSelectionDialogController;
            Dms1ConnectionSelectionDialogController = dms1ConnectionSelectionDialogController;
            Dms2ConnectionSelectionDialogController = dms2ConnectionSelectionDialogController;
            PopUpService = popUpService;
            NavigationService = navigationService;
            SizerNavigator = sizerNavigator;
            Project = project;
            Axis = axis;
            CableProductMigratorFactory = cableProductMigratorFactory;
            SizerGlobalization = sizerGlobalization;
            // Controller must already be assigned here because the motor device view model is
            // built from its MotorDeviceController. The module name resolver is used only for this
            // view model and is not stored.
            MotorDeviceViewModel = new CableDeviceViewModel(Controller.MotorDeviceController, navigationService, moduleNameResolver);
            AddDirectMachineEncoderCommand = new DelegateCommand(OnAddDirectMachineEncoderCommandExecute, OnAddDirectMachineEncoderCommandCanExecute);
        }

        /// <summary>
        /// Reads the controller's current state on every query, so the result is only as fresh as
        /// the last CanExecuteChanged raised in UpdateAxisCableConnection.
        /// </summary>
        private bool OnAddDirectMachineEncoderCommandCanExecute()
        {
            return Controller.AddDirectMachineEncoderAvailable;
        }
        private void OnAddDirectMachineEncoderCommandExecute()
        {
            // If the first direct measurement system is already available, the new encoder goes
            // into the second slot. Otherwise it goes into the first slot.
            var cableConnectionType = Controller.GetFirstDirectMachineEncoderAvailable()
                ? CableConnectionType.DirectMeasurementSystem2
                : CableConnectionType.DirectMeasurementSystem1;
            // The dialog's boolean result is ignored. Any resulting connection change reaches this
            // view model through the controller's change event.
            OpenPowerConnectionSelectionDialog(cableConnectionType);
        }

        /// <summary>
        /// Each controller change triggers a full rebuild instead of an incremental update.
        /// </summary>
        private void OnAxisCableConnectionChanged(object sender, EventArgs e)
        {
            UpdateAxisCableConnection();
        }

        /// <summary>
        /// Rebuilds everything from the controller in a fixed order. First the old connection view
        /// models are torn down and the command state is refreshed. Then axis name, motor-mount,
        /// pending and error state are copied, and the device and connection visibilities are
        /// derived from them.
        /// </summary>
        private void UpdateAxisCableConnection()
        {
            ClearConnectionViewModels();
            (AddDirectMachineEncoderCommand as DelegateCommand)?.RaiseCanExecuteChanged();
            AxisName = Controller.AxisName;
            AxisTooltip = Controller.AxisNameAndPath;
            IsDriveSystemMotorMountedAxis = Controller.IsDriveSystemMotorMountedAxis;
            IsPending = Controller.IsPending;
            ErrorOccurred = Controller.ErrorOccurred;
            // Recomputed unconditionally here because the IsPending and ErrorOccurred setters skip
            // recomputing when their values are unchanged. A changed motor-mount flag alone would
            // otherwise leave ShowAxisConverterDevice stale.
            ShowAxisMotorDevice = !IsPending && !ErrorOccurred;
            ShowAxisConverterDevice = !IsPending && !ErrorOccurred && !IsDriveSystemMotorMountedAxis;
            MotorDeviceViewModel.Update();
            // Falls back to false when the controller or its power connection controller is null.
            HasCabinetWall = Controller?.PowerConnectionController?.HasCabinetWall ?? false;
            ForceVentilationConnectionVisible = Controller.ForceVentilationConnectionAvailable;
            // Each connection is shown only when its controller reports it available and the axis
            // is neither pending nor in error. For example, while pending, all six view models
            // become null, the first four connections collapse and the two DMS slots become
            // hidden.
            var isPowerCableConnectionVisible = Controller.PowerConnectionController.IsCableConnectionAvailable
                && !IsPending
                && !ErrorOccurred;
            // The view model is created before its visibility flag is set, so a binding that turns
            // visible already finds its content.
            PowerConnectionViewModel = CreateConnectionViewModel(Controller.PowerConnectionController, isPowerCableConnectionVisible);
            IsPowerConnectionVisible = isPowerCableConnectionVisible ? Visibility.Visible : Visibility.Collapsed;
            var isSignalCableConnectionVisible = Controller.SignalConnectionController.IsCableConnectionAvailable
                && !IsPending
                && !ErrorOccurred;
            SignalConnectionViewModel = CreateConnectionViewModel(Controller.SignalConnectionController, isSignalCableConnectionVisible);
            IsSignalConnectionVisible = isSignalCableConnectionVisible ? Visibility.Visible : Visibility.Collapsed;
            var isBrakeCableConnectionVisible = Controller.BrakeConnectionController.IsCableConnectionAvailable
                && !IsPending && !ErrorOccurred;
            BrakeConnectionViewModel = CreateConnectionViewModel(Controller.BrakeConnectionController, isBrakeCableConnectionVisible);
            IsBrakeConnectionVisible = isBrakeCableConnectionVisible ? Visibility.Visible : Visibility.Collapsed;
            var isTemperaturCableConnectionVisible = Controller.TemperatureConnectionController.IsCableConnectionAvailable && !IsPending && !ErrorOccurred;
            TemperatureConnectionViewModel = CreateConnectionViewModel(Controller.TemperatureConnectionController, isTemperaturCableConnectionVisible);
            IsTemperatureConnectionVisible = isTemperaturCableConnectionVisible ? Visibility.Visible : Visibility.Collapsed;
            var isFirstDmsConnectionVisible = Controller.FirstDirectMachineEncoderConnectionController.IsCableConnectionAvailable
                && !IsPending
                && !ErrorOccurred;
            FirstDirectMachineEncoderConnectionViewModel = CreateConnectionViewModel(Controller.FirstDirectMachineEncoderConnectionController, isFirstDmsConnectionVisible);
            // Hidden instead of Collapsed, unlike the four connections above.
            IsFirstDirectMachineEncoderConnectionVisible = isFirstDmsConnectionVisible ? Visibility.Visible : Visibility.Hidden;
            var isSecondDmsConnectionVisible = Controller.SecondDirectMachineEncoderConnectionController.IsCableConnectionAvailable
                && !IsPending
                && !ErrorOccurred;
            SecondDirectMachineEncoderConnectionViewModel = CreateConnectionViewModel(Controller.SecondDirectMachineEncoderConnectionController, isSecondDmsConnectionVisible);
            IsSecondDirectMachineEncoderConnectionVisible = isSecondDmsConnectionVisible ? Visibility.Visible : Visibility.Hidden;
            // Kept as a bindable property, separate from the command's CanExecute, which reads the
            // same controller value.
            IsAddDirectMachineEncoderCommandAvailable = Controller.AddDirectMachineEncoderAvailable;
        }
        /// <summary>
        /// Returns null for a hidden connection, so no view model exists for it. Otherwise it
        /// returns the selected subclass, already initialized and updated from its controller.
        /// </summary>
        public CompleteCableConnectionViewModel CreateConnectionViewModel(ICableConnectionController cableConnectionController, bool isConnectionVisible)
        {
            if (!isConnectionVisible)
            {
                return null;
            }
            var cableConnectionViewModel = this.SelectCableConnectionViewModel(cableConnectionController);
            cableConnectionViewModel.Initialize();
            cableConnectionViewModel.Update();
            return cableConnectionViewModel;
        }
        /// <summary>
        /// The predicates overlap, so their order decides the result. For example, a signal
        /// connection with no DQ connection provider is reported as not creatable before the add
        /// check is reached. A signal connection with a provider, no cable tail and no existing DQ
        /// connection becomes an AddConnectionViewModel.
        /// </summary>
        private CompleteCableConnectionViewModel SelectCableConnectionViewModel(ICableConnectionController cableConnectionController)
        {
            // Every connection view model gets the same dialog method; the connection type it
            // passes selects the dialog controller.
            OpenDialogDelegate fnOpenDialog = OpenPowerConnectionSelectionDialog;

            // Applies only to signal connections whose DQ connection provider is unavailable.
            if (IsDqOnlyNotCreatableConnection(cableConnectionController))
            {
                return new DqOnlyNotCreatableConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog,
                    SizerGlobalization, SizerNavigator, Project);
            }
            // A connection with only a cable tail is shown as such, whatever its other state.
            if (IsCableTailOnlyConnection(cableConnectionController))
            {
                return new CableTailOnlyConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog, SizerGlobalization,
                    SizerNavigator, Project);
            }

            // For signal connections this means no DQ connection exists yet. For the others it
            // means no connection is selected.
            if (ConnectionCanBeAdded(cableConnectionController))
            {
                return new AddConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog, SizerGlobalization,
                    SizerNavigator, Project);
            }
            // Reached only for non-signal connections without a DQ part, with a basic cable info
            // whose cable is not selected.
            if (ConnectionIsAnalogueOnlyNoCable(cableConnectionController))
            {
                return new AnalogueOnlyNoCableConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog,
                    SizerGlobalization, SizerNavigator, Project);
            }
            if (ConnectionIsAnalogueOnlyWithCable(cableConnectionController))
            {
                // Stays null for connection types without a branch below, such as brake and
                // temperature.
                IProductMigrator productMigrator = null;

                if (cableConnectionController.CableConnectionType == CableConnectionType.Power)
                {
                    productMigrator = CableProductMigratorFactory.CreatePowerCableProductMigrator(Axis);
                }

                if (cableConnectionController.CableConnectionType == CableConnectionType.Signal)
                {
                    productMigrator = CableProductMigratorFactory.CreateSignalCableProductMigrator(Axis);
                }

                if (cableConnectionController.CableConnectionType == CableConnectionType.DirectMeasurementSystem1)
                {
                    productMigrator = CableProductMigratorFactory.CreateDms1CableProductMigrator(Axis);
                }

                if (cableConnectionController.CableConnectionType == CableConnectionType.DirectMeasurementSystem2)
                {
                    productMigrator = CableProductMigratorFactory.CreateDms2CableProductMigrator(Axis);
                }

                return new AnalogueOnlyWithCableConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog,
                    SizerGlobalization, SizerNavigator, Project, PopUpService, productMigrator);
            }
            // Any connection with a DQ part whose signal type is not SME. A power connection here
            // gets a null migrator.
            if (ConnectionHasSmcDevice(cableConnectionController))
            {
                IProductMigrator productMigrator = null;

                if (cableConnectionController.CableConnectionType == CableConnectionType.Signal)
                {
                    productMigrator = CableProductMigratorFactory.CreateSignalCableProductMigrator(Axis);
                }

                if (cableConnectionController.CableConnectionType == CableConnectionType.DirectMeasurementSystem1)
                {
                    productMigrator = CableProductMigratorFactory.CreateDms1CableProductMigrator(Axis);
                }

                if (cableConnectionController.CableConnectionType == CableConnectionType.DirectMeasurementSystem2)
                {
                    productMigrator = CableProductMigratorFactory.CreateDms2CableProductMigrator(Axis);
                }

                return new SmcConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog, SizerGlobalization, SizerNavigator, Project, PopUpService, productMigrator);
            }
            // Reached only with a DQ part and an SME signal type, because the SMC check above
            // already took every non-SME DQ case.
            if (SignalOrDmsConnectionHasSmeDevice(cableConnectionController))
            {
                return new SmeConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog, SizerGlobalization, SizerNavigator, Project);
            }
            // Temperature connections whose signal type is an SME 12X variant.
            if (IsTemperatureConnectionWithSme12X(cableConnectionController))
            {
                return new Sme12XTemperatureConnectionViewModel(
                    cableConnectionController.CableConnectionType,
                    cableConnectionController,
                    fnOpenDialog,
                    SizerGlobalization, SizerNavigator, Project);
            }
            // The last two branches split the DQ-only case by whether the DQ connection exists and
            // has a cable, so together they cover every DQ-only connection left.
            if (ConnectionIsDqOnlyWithCable(cableConnectionController))
            {
                return new DqOnlyWithCableConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog, SizerGlobalization, SizerNavigator, Project);
            }
            if (ConnectionIsDqOnlyNotExistOrNoCable(cableConnectionController))
            {
                return new DqOnlyDqDoesNotExistOrNoCableConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog, SizerGlobalization, SizerNavigator, Project);
            }
            // Reached only when no predicate matched. It stops in an attached debugger and then
            // falls back to the base connection view model.
            System.Diagnostics.Debugger.Break();
            return new CompleteCableConnectionViewModel(cableConnectionController.CableConnectionType, cableConnectionController, fnOpenDialog, SizerGlobalization, SizerNavigator, Project);
        }

        /// <summary>
        /// True for every signal connection, and for a direct measurement system only when its
        /// signal type is SIG_DQ.
        /// </summary>
        private static bool ConnectionIsDqOnly(ICableConnectionController cableConnectionController)
        {
            return cableConnectionController.CableConnectionType == CableConnectionType.Signal ||
                   (cableConnectionController.CableConnectionType.IsDirectMeasuringSystem() && cableConnectionController.SignalConnectionType == SignalConnectionType.SIG_DQ);
        }

        private static bool ConnectionIsDqOnlyWithCable(ICableConnectionController cableConnectionController)
        {
            return ConnectionIsDqOnly(cableConnectionController)
                && cableConnectionController.DqConnectionDoesExist
                && cableConnectionController.DqConnectionHasAnyCable;
        }

        /// <summary>
        /// The complement of ConnectionIsDqOnlyWithCable within the DQ-only cases: a missing DQ
        /// connection or one with no cable.
        /// </summary>
        private static bool ConnectionIsDqOnlyNotExistOrNoCable(ICableConnectionController cableConnectionController)
        {
            return ConnectionIsDqOnly(cableConnectionController)
                && (!cableConnectionController.DqConnectionDoesExist
                || !cableConnectionController.DqConnectionHasAnyCable);
        }

        private static bool IsTemperatureConnectionWithSme12X(ICableConnectionController cableConnectionController)
        {
            return cableConnectionController.CableConnectionType == CableConnectionType.Temperature
                && cableConnectionController.SignalConnectionType.IsSme12X();
        }

        /// <summary>
        /// Returns false for power, brake and temperature connections and for any connection
        /// without a DQ part. Otherwise it depends only on the SME signal type.
        /// </summary>
        private static bool SignalOrDmsConnectionHasSmeDevice(ICableConnectionController cableConnectionController)
        {
            if (cableConnectionController.CableConnectionType.IsDirectMeasuringSystem() || cableConnectionController.CableConnectionType == CableConnectionType.Signal)
            {
                if (cableConnectionController.HasDqConnectionPart)
                {
                    return cableConnectionController.SignalConnectionType.IsSme();
                }
            }
            return false;
        }

        /// <summary>
        /// Does not look at the connection type, so power, brake or temperature connections with a
        /// DQ part match too.
        /// </summary>
        private static bool ConnectionHasSmcDevice(ICableConnectionController cableConnectionController)
        {
            return cableConnectionController.HasDqConnectionPart && cableConnectionController.SignalConnectionType.IsSme() == false;
        }

        /// <summary>
        /// Requires no DQ part, a type other than Signal, and a signal type other than SIG_DQ.
        /// </summary>
        private static bool ConnectionIsAnalogueOnly(ICableConnectionController cableConnectionController)
        {
            return !cableConnectionController.HasDqConnectionPart
                   && cableConnectionController.CableConnectionType != CableConnectionType.Signal
                   && cableConnectionController.SignalConnectionType != SignalConnectionType.SIG_DQ;
        }

        /// <summary>
        /// The comparison with true treats a null basic cable info as not matching. With the
        /// no-cable test, which compares with false, a null info matches neither.
        /// </summary>
        private static bool ConnectionIsAnalogueOnlyWithCable(ICableConnectionController cableConnectionController)
        {
            return ConnectionIsAnalogueOnly(cableConnectionController) && cableConnectionController.GetBasicCableInfo?.IsCableSelected == true;
        }

        private static bool ConnectionIsAnalogueOnlyNoCable(ICableConnectionController cableConnectionController)
        {
            return ConnectionIsAnalogueOnly(cableConnectionController) && cableConnectionController.GetBasicCableInfo?.IsCableSelected == false;
        }

        /// <summary>
        /// Signal connections are judged by whether a DQ connection exists. Every other type is
        /// judged by whether a connection is selected.
        /// </summary>
        private static bool ConnectionCanBeAdded(ICableConnectionController cableConnectionController)
        {
            if (cableConnectionController.CableConnectionType == CableConnectionType.Signal)
            {
                return cableConnectionController.DqConnectionDoesExist == false;
            }
            return cableConnectionController.IsConnectionSelected == false;
        }

        private static bool IsCableTailOnlyConnection(ICableConnectionController cableConnectionController)
        {
            return cableConnectionController.HasOnlyCableTail;
        }

        /// <summary>
        /// False for every type except Signal, whatever the provider state.
        /// </summary>
        private static bool IsDqOnlyNotCreatableConnection(ICableConnectionController cableConnectionController)
        {
            return cableConnectionController.DqConnectionProviderAvailable == false
                && (cableConnectionController.CableConnectionType == CableConnectionType.Signal);
        }

        /// <summary>
        /// The power dialog controller's CanOpenDialog gates all connection types, not only power.
        /// The switch then pairs the power controller with the signal-type controller for the
        /// connection. Signal, power and any other unlisted type use the general signal controller.
        /// </summary>
        public bool OpenPowerConnectionSelectionDialog(CableConnectionType cableConnectionType)
        {
            if (PowerConnectionSelectionDialogController.CanOpenDialog() == false)
            {
                return false;
            }
            IConnectionSelectionDialogController<SignalConnectionSelection> selectedController;
            switch (cableConnectionType)
            {
                case CableConnectionType.Brake:
                    selectedController = BrakeConnectionSelectionDialogController;
                    break;
                case CableConnectionType.Temperature:
                    selectedController = TemperatureConnectionSelectionDialogController;
                    break;
                case CableConnectionType.DirectMeasurementSystem1:
                    selectedController = Dms1ConnectionSelectionDialogController;
                    break;
                case CableConnectionType.DirectMeasurementSystem2:
                    selectedController = Dms2ConnectionSelectionDialogController;
                    break;
                default:
                    selectedController = SignalConnectionSelectionDialogController;
                    break;
            }
            // Built fresh for each opening and deinitialized right after ShowModal returns. The
            // method returns true whatever the user chose in the popup.
            var viewModel = new ConnectionSelectionDialogViewModel(cableConnectionType, PowerConnectionSelectionDialogController, selectedController, SizerGlobalization); ;
            viewModel.Initialize();
            var myPopUp = viewModel.GetPopupDefinition();
            this.PopUpService.ShowModal(myPopUp);
            viewModel.Deinitialize();
            return true;
        }

        /// <summary>
        /// The Obsolete attribute with its error flag makes any compiled call to this constructor
        /// fail, so it serves only the design-mode path named in its message. It sets only the two
        /// DMS dialog controllers and leaves every other member unset.
        /// </summary>
        [Obsolete("use only for design mode", true)]
        public AxisCableConnectionViewModel(IConnectionSelectionDialogController<SignalConnectionSelection> dms1ConnectionSelectionDialogController, IConnectionSelectionDialogController<SignalConnectionSelection> dms2ConnectionSelectionDialogController)
        {
            Dms1ConnectionSelectionDialogController = dms1ConnectionSelectionDialogController;
            Dms2ConnectionSelectionDialogController = dms2ConnectionSelectionDialogController;
            // Registers the assembly resolver that the designer helper provides for design mode,
            // keyed by the name of ConnectionCheckDetailsViewModel.
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(ConnectionCheckDetailsViewModel));
        }
    }
}
