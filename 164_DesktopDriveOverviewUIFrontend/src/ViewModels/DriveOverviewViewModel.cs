/*
 * Drives the drive overview page. It shows the project's axes as an observable AxisList, holds the
 * busy and list visibility flags, and offers commands that create, delete or navigate to the
 * devices of an axis. Most commands receive an axis id, ask IDriveOverviewController to change the
 * project or look up a device id, and then navigate through ISizerNavigationService. The list is
 * never edited here; it is replaced whenever the controller raises ControllerDataChanged for
 * Results, and IsInProgress switches between the busy indicator and the list. Initialize
 * subscribes to that event and Deinitialize removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DriveOverview.UI.Backend;
using Desktop.DriveOverview.UI.Backend.DeviceModels;
using Desktop.DriveOverview.UI.Frontend.Dialogs;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.DriveOverview.UI.Frontend.ViewModels;

public class DriveOverviewViewModel : NavigatableViewModelBase
{
    private readonly ISizerNavigationService _navigation;
    private readonly IProject _project;
    private readonly IStatisticService _statisticService;
    private readonly IDriveOverviewController _driveOverviewController;
    /// <summary>
    /// Created in the constructor; its SelectedGroup supplies the target group when an axis is
    /// duplicated.
    /// </summary>
    private DriveOverviewToolbarViewModel? _toolbarViewModel;
    private ObservableCollection<AxisModel>? _axisList;
    /// <summary>
    /// Shared by OnAxisDialog and OnRenameAxis, so both open the same dialog; OnRenameAxis always
    /// opens it on the General tab.
    /// </summary>
    private readonly AxisDialogOpener _axisDialogOpener;
    private readonly IChangeObserver? _changeObserver;
    private System.Windows.Media.ImageSource _iconNew;
    private bool _axisListVisible;
    private bool _busyVisible;
    /// <summary>
    /// Full module names are resolved once in the constructor and reused as navigation targets.
    /// </summary>
    private readonly string _PortfolioSelectionModule;
    private readonly string _ConverterConfigurationModule;
    private readonly string _DriveSystemConfigurationModule;
    
    public ISizerModuleNameResolver ModuleNameResolver { get; }

    /// <summary>
    /// AxisListVisible and BusyVisible are set together by ToggleState, and after it runs they
    /// always hold opposite values.
    /// </summary>
    public bool AxisListVisible
    {
        get => _axisListVisible;
        set
        {
            SetProperty(ref _axisListVisible, value);
        }
    }

    public bool BusyVisible
    {
        get => _busyVisible;
        set
        {
            SetProperty(ref _busyVisible, value);
        }
    }

    /// <summary>
    /// Replaced as a whole in ControllerDataChange rather than edited in place. Every can-execute
    /// predicate and every lookup after a create searches this collection by AxisId.
    /// </summary>
    public ObservableCollection<AxisModel>? AxisList
    {
        get => _axisList;
        set
        {
            SetProperty(ref _axisList, value);
        }
    }

    public DriveOverviewToolbarViewModel? Toolbar
    {
        get => _toolbarViewModel;
        set
        {
            SetProperty(ref _toolbarViewModel, value);
        }
    }

    /// <summary>
    /// Null until the constructor assigns the translated picture; the null-forgiving operators only
    /// silence nullable warnings.
    /// </summary>
    public System.Windows.Media.ImageSource IconNew
    {
        get { return _iconNew!; }
        private set { SetProperty(ref _iconNew!, value); }
    }

    public ICommand VmCreateMechanicsCommand { get; } 
    public ICommand VmDeleteMechanicsCommand { get; }
    public ICommand VmDeleteSpindleCommand { get; }
    public ICommand VmNavigateToDeviceWithDefaultCommand { get; }
    public ICommand VmNavigateToConverterConfigureCommand { get; }
    public ICommand VmNavigateToMotorConfigureCommand { get; }
    public ICommand VmNavigateToDriveSystemConfigureCommand { get; }
    public ICommand VmCreateMotorCommand { get; }
    public ICommand VmDeleteMotorCommand { get; }
    public ICommand VmCreateDriveSystemCommand { get; }
    public ICommand VmDeleteDriveSystemCommand { get; }
    public ICommand VmCreateConverterCommand { get; }
    public ICommand VmDeleteConverterCommand { get; }
    public ICommand VmCreateMoMoCommand { get; }
    public ICommand VmDeleteMoMoCommand { get; }
    public ICommand VmDeleteDcLinkCommand { get; }
    public ICommand VmDeleteAxisCommand { get; }
    public ICommand VmSetAxisCommand { get; }
    public ICommand VmCreateMechanicsOnlyCommand { get; }
    public ICommand VmDeleteMechanicsOnlyCommand { get; }
    public ICommand VmCreateMotionOnlyCommand { get; }
    public ICommand VmDeleteMotionOnlyCommand { get; }
    public ICommand VmAxisDialog { get; }
    public ICommand VmDuplicateAxisCommand { get; }
    public ICommand VmRenameAxisCommand { get; }
    public ICommand VmGotoPortfolioSelectionCommand { get; }
    public ICommand VmUnasignCpu { get; }

    /// <summary>
    /// Passes a null adapter to the base and fixes the current module to DriveOverview. Commands
    /// built with a second delegate check AxisList or the project before they are enabled: delete
    /// motor, drive system, converter, motor module and axis, plus duplicate and unassign CPU. The
    /// others have no can-execute check.
    /// </summary>
    public DriveOverviewViewModel(IProject project, ISizerNavigationService navigationService, ISizerPluginPopUpService popupService,
        ISizerModuleNameResolver moduleNameResolver, ISizerDesktopGlobalization globalization, IStatisticService statisticService, ISizerNavigator sizerNavigator,
        IChangeObserver? changeObserver, IDriveOverviewController controller, IProjectExporterFactory projectExporterFactory)
        : base(adapter: null, sizerNavigator: sizerNavigator, currentModuleId: SizerModule.DriveOverview)
    {
        ModuleNameResolver = moduleNameResolver;
        // Starts as an empty collection, so bindings and predicates see no axes rather than null
        // before the first Results event.
        AxisList = new();
        _project = project;
        _statisticService = statisticService;
        _PortfolioSelectionModule = moduleNameResolver.ResolveFullName(SizerModule.AxisPortfolioSelection);
        _ConverterConfigurationModule = moduleNameResolver.ResolveFullName(SizerModule.ConverterConfigure);
        _DriveSystemConfigurationModule = moduleNameResolver.ResolveFullName(SizerModule.DriveSystemConfigure);
        _changeObserver = changeObserver;

        VmCreateMechanicsCommand = new DelegateCommand<object>(OnCreateMechanics);
        VmDeleteMechanicsCommand = new DelegateCommand<object>(OnDeleteMechanics);
        VmDeleteSpindleCommand = new DelegateCommand<object>(OnDeleteSpindle);
        VmNavigateToDeviceWithDefaultCommand = new DelegateCommand<object>(OnNavigateToDeviceWithDefault);
        VmNavigateToConverterConfigureCommand = new DelegateCommand<object>(OnNavigateToConverterConfigure);
        VmNavigateToMotorConfigureCommand = new DelegateCommand<object>(OnNavigateToMotorConfigure);
        VmNavigateToDriveSystemConfigureCommand = new DelegateCommand<object>(OnNavigateToDriveSystemConfigure);
        VmCreateMotorCommand = new DelegateCommand<object>(OnCreateMotor);
        VmDeleteMotorCommand = new DelegateCommand<object>(OnDeleteMotor, OnCanDeleteMotor);
        VmCreateDriveSystemCommand = new DelegateCommand<object>(OnCreateDriveSystem);
        VmDeleteDriveSystemCommand = new DelegateCommand<object>(OnDeleteDriveSystem, OnCanDeleteDriveSystem);
        VmCreateConverterCommand = new DelegateCommand<object>(OnCreateConverter);
        VmCreateMoMoCommand = new DelegateCommand<object>(OnCreateMoMo);
        VmDeleteConverterCommand = new DelegateCommand<object>(OnDeleteConverter, OnCanDeleteConverterOrMoMo);
        VmDeleteMoMoCommand = new DelegateCommand<object>(OnDeleteMoMo, OnCanDeleteConverterOrMoMo);
        VmDeleteDcLinkCommand = new DelegateCommand<object>(OnDeleteDcLink);
        VmDeleteAxisCommand = new DelegateCommand<object>(OnDeleteAxis, OnCanDeleteAxis);
        VmSetAxisCommand = new DelegateCommand<object>(OnSelectAxisPart);
        VmCreateMechanicsOnlyCommand = new DelegateCommand<object>(OnCreateMechanicsOnly);
        VmDeleteMechanicsOnlyCommand = new DelegateCommand<object>(OnDeleteMechanicsOnly);
        VmCreateMotionOnlyCommand = new DelegateCommand<object>(OnCreateMotionOnly);
        VmDeleteMotionOnlyCommand = new DelegateCommand<object>(OnDeleteMotionOnly);
        VmDuplicateAxisCommand = new DelegateCommand<string>(OnDuplicateAxis, OnCanDuplicateAxis);
        VmRenameAxisCommand = new DelegateCommand<string>(OnRenameAxis);
        VmGotoPortfolioSelectionCommand = new DelegateCommand<string>(OnGotoPortfolioSelection);
        VmAxisDialog = new DelegateCommand<object>(OnAxisDialog);
        VmUnasignCpu = new DelegateCommand<object>(OnUnasignCpu, CanExecuteUnasignCpu);

        // The icon is requested for the invariant culture rather than the current UI culture.
        IconNew = globalization.GetTranslatedPicture("ID_iconNew", CultureInfo.InvariantCulture);

        _navigation = navigationService;
        _driveOverviewController = controller;
        // The toolbar and the dialog opener receive the same project, services and change observer
        // as this view model.
        Toolbar = new DriveOverviewToolbarViewModel(_project, globalization,
            popupService, _statisticService, _navigation, moduleNameResolver, changeObserver, projectExporterFactory);
        _axisDialogOpener = new AxisDialogOpener(popupService, _project, globalization, navigationService, moduleNameResolver, changeObserver);
    }
    
    // Get IsLoadDistributionAxis from viewmodel
    private bool OnCanDeleteAxis(object obj)
    {
        // The lookup yields a bool?, and "is false" turns a missing axis (null) into false.
        // Deletion is therefore enabled only for a listed axis whose IsLoadDistributionAxis is
        // false. For example, an id "A1" that is not in the list gives null, and the command stays
        // disabled.
        if (obj is string axisId)
        {
            return AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.IsLoadDistributionAxis is false;
        }
        return false;
    }

    // Get IsMultiAxis from viewmodel and enable UnassignCpu button
    private bool CanExecuteUnasignCpu(object obj)
    {
        // Same nullable pattern as OnCanDeleteAxis. An axis that is not in the list, or a
        // non-string parameter, disables the command.
        if (obj is string axisId)
        {
            return AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.IsMultiAxis is false;
        }
        return false;
    }

    /// <summary>
    /// Non-string parameters are ignored; the axis id goes straight to the controller's DeleteCpu.
    /// </summary>
    private void OnUnasignCpu(object obj)
    {
        if (obj is string axisId)
        {
            _driveOverviewController.DeleteCpu(axisId);
        }
    }

    /// <summary>
    /// A parameter that is not an AxisDialogOptions reaches OpenDialog as null.
    /// </summary>
    private void OnAxisDialog(object obj)
    {
        _axisDialogOpener.OpenDialog(obj as AxisDialogOptions);
    }

    /// <summary>
    /// Accepts two parameter shapes. A DeviceModel with both DeviceId and DefaultModule set
    /// navigates to that module, while a plain string id navigates with no module. A parameter can
    /// match only one pattern, so at most one navigation happens; anything else, or a model with an
    /// empty field, does nothing.
    /// </summary>
    private void OnNavigateToDeviceWithDefault(object param)
    {
        if (param is DeviceModel model && !string.IsNullOrEmpty(model.DeviceId) && !string.IsNullOrEmpty(model.DefaultModule))
        {
            _navigation.Navigate(model.DeviceId, model.DefaultModule);
        }

        if (param is string deviceId)
        {
            _navigation.Navigate(deviceId);
        }
    }
    private void OnNavigateToConverterConfigure(object param)
    {
        if (param is DeviceModel model && !string.IsNullOrEmpty(model.DeviceId))
        {
            _navigation.Navigate(model.DeviceId, _ConverterConfigurationModule);
        }
    }
    
    private void OnNavigateToMotorConfigure(object param)
    {
        if (param is DeviceModel model && !string.IsNullOrEmpty(model.DeviceId))
        {
            // Motor configuration is an axis module, so its full name is resolved per device id
            // instead of being cached like the converter and drive system modules.
            var fullAxisModuleName = ModuleNameResolver.ResolveFullAxisModuleName(model.DeviceId,SizerAxisModule.AbstractConfigure);
            _navigation.Navigate(model.DeviceId, fullAxisModuleName);
        }
    }
    
    private void OnNavigateToDriveSystemConfigure(object param)
    {
        if (param is DeviceModel model && !string.IsNullOrEmpty(model.DeviceId))
        {
            _navigation.Navigate(model.DeviceId, _DriveSystemConfigurationModule);
        }
    }

    /// <summary>
    /// Records the creation statistic before anything else, so it is logged even if no navigation
    /// follows.
    /// </summary>
    private void OnCreateMechanics(object param)
    {
        _statisticService.Record(StatisticEventId.ObjectCreationViaDriveOverview, new Dictionary<string, string> { { "Object Type", "Load" } });

        var axisId = param as string;
        // For an axis in a load distribution group, creation is redirected to the group's
        // PrimaryAxisId. For example, a click on axis B whose group has primary A creates the load
        // cycle on A, and the later lookup also uses A.
        var loadDistributionGroup = AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.LoadDistributionGroup;
        if (loadDistributionGroup != null)
        {
            axisId = loadDistributionGroup.PrimaryAxisId;
        }
        _driveOverviewController.CreateMechanicsInAxis(axisId!, MechanicsState.LoadCycle);
        // The lookup reads AxisList as it stands after creation. If the axis or its Mechanics is
        // missing there, nothing is opened; otherwise the Mechanics device is preferred and
        // LoadCycleModel is the fallback.
        if (AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.Mechanics is not { } mechanicsModel)
        {
            return;
        }
        Navigate(mechanicsModel.Mechanics ?? mechanicsModel.LoadCycleModel);
    }

    /// <summary>
    /// Delete handlers resolve the device id for the axis through the controller, then hand it to
    /// DeleteDevice. A non-string parameter becomes null, and the "!" only suppresses the warning.
    /// </summary>
    private void OnDeleteMechanics(object param)
    {
        var axisId = param as string;

        var loadCycleId = _driveOverviewController.GetLoadCycleId(axisId!);

        _driveOverviewController.DeleteDevice(loadCycleId);
    }
    /// <summary>
    /// Same pattern as the other delete handlers, targeting the spindle entity that carries load
    /// points.
    /// </summary>
    private void OnDeleteSpindle(object param)
    {
        var axisId = param as string;

        var spindleEntityId = _driveOverviewController.GetSpindleWithLoadPointsId(axisId!);

        _driveOverviewController.DeleteDevice(spindleEntityId);
    }

    /// <summary>
    /// Same flow as OnCreateMechanics, but in MechanicsOnly state, without the load distribution
    /// redirect, and opening the Mechanics device. A null at any step of the lookup reaches
    /// Navigate, which skips it.
    /// </summary>
    private void OnCreateMechanicsOnly(object param)
    {
        _statisticService.Record(StatisticEventId.ObjectCreationViaDriveOverview, new Dictionary<string, string> { { "Object Type", "Mechanics" } });
        var axisId = param as string;
        _driveOverviewController.CreateMechanicsInAxis(axisId!, MechanicsState.MechanicsOnly);
        var model = AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.Mechanics?.Mechanics;
        Navigate(model);
    }

    private void OnDeleteMechanicsOnly(object param)
    {
        var axisId = param as string;
        var mechanicsId = _driveOverviewController.GetMechanicsOnlyId(axisId!);
        _driveOverviewController.DeleteDevice(mechanicsId);
    }

    /// <summary>
    /// Creates the axis mechanics in MotionProfileOnly state, then opens the MotionProfile device
    /// if the lookup finds one.
    /// </summary>
    private void OnCreateMotionOnly(object param)
    {
        _statisticService.Record(StatisticEventId.ObjectCreationViaDriveOverview, new Dictionary<string, string> { { "Object Type", "Motion Profile" } });
        var axisId = param as string;
        _driveOverviewController.CreateMechanicsInAxis(axisId!, MechanicsState.MotionProfileOnly);
        var model = AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.Mechanics?.MotionProfile;
        Navigate(model);
    }

    private void OnDeleteMotionOnly(object param)
    {
        var axisId = param as string;
        var motionProfileId = _driveOverviewController.GetMotionProfileId(axisId!);
        _driveOverviewController.DeleteDevice(motionProfileId);
    }

    /// <summary>
    /// Creates the motor, then opens Drive.Motor of the axis as AxisList holds it at that moment.
    /// </summary>
    private void OnCreateMotor(object param)
    {
        _statisticService.Record(StatisticEventId.ObjectCreationViaDriveOverview, new Dictionary<string, string> { { "Object Type", "Motor" } });
        var axisId = param as string;
        _driveOverviewController.CreateMotorInAxis(axisId!);
        var model = AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.Drive.Motor;
        Navigate(model);
    }

    private void OnDeleteMotor(object param)
    {
        var axisId = param as string;
        var motorId = _driveOverviewController.GetMotorId(axisId!);
        _driveOverviewController.DeleteDevice(motorId);
    }

    /// <summary>
    /// Enabled only for the three plain motor states. The drive system states are checked by
    /// OnCanDeleteDriveSystem, so the two delete commands are never enabled together for one axis.
    /// </summary>
    private bool OnCanDeleteMotor(object param)
    {
        var axisId = param as string;
        var axisModel = AxisList?.FirstOrDefault(model => model.AxisId == axisId);
        if (axisModel == null)
        {
            return false;
        }
        return axisModel.Drive.AxisMotorState is MotorState.Motor or MotorState.MotorWithAdapter or
            MotorState.MotorWithTransmission;
    }

    /// <summary>
    /// Unlike the other create handlers, navigation uses the returned device instead of an AxisList
    /// lookup. A null result or null Id stops without navigating, and no module is passed.
    /// </summary>
    private void OnCreateDriveSystem(object param)
    {
        _statisticService.Record(StatisticEventId.ObjectCreationViaDriveOverview, new Dictionary<string, string> { { "Object Type", "DriveSystem" } });
        var axisId = param as string;
        var driveSystem = _driveOverviewController.CreateDriveSystemInAxis(axisId!);
        if (driveSystem == null || driveSystem.Id == null)
        {
            return;
        }
        _navigation.Navigate(driveSystem.Id);
    }

    private void OnDeleteDriveSystem(object param)
    {
        var axisId = param as string;
        var driveSystemId = _driveOverviewController.GetMotorId(axisId!);
        _driveOverviewController.DeleteDevice(driveSystemId);
    }
    private bool OnCanDeleteDriveSystem(object param)
    {
        var axisId = param as string;
        var axisModel = AxisList?.FirstOrDefault(model => model.AxisId == axisId);
        if (axisModel == null)
        {
            return false;
        }
        return axisModel.Drive.AxisMotorState is MotorState.DriveSystemMotorMounted
            or MotorState.DriveSystemWallMounted;
    }

    /// <summary>
    /// Converter and motor module creation call the same controller method and read the same
    /// FrequencyConverterOrMoMo slot; only the recorded Object Type differs.
    /// </summary>
    private void OnCreateConverter(object param)
    {
        _statisticService.Record(StatisticEventId.ObjectCreationViaDriveOverview, new Dictionary<string, string> { { "Object Type", "Frequency Converter" } });
        var axisId = param as string;

        _driveOverviewController.CreateFrequencyConverterOrMoMoInAxis(axisId!);
        var model = AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.FrequencyConverterOrMoMo;
        Navigate(model);
    }

    private void OnCreateMoMo(object param)
    {
        _statisticService.Record(StatisticEventId.ObjectCreationViaDriveOverview, new Dictionary<string, string> { { "Object Type", "Motor module" } });
        var axisId = param as string;

        _driveOverviewController.CreateFrequencyConverterOrMoMoInAxis(axisId!);
        var model = AxisList?.FirstOrDefault(x => x.AxisId == axisId)?.FrequencyConverterOrMoMo;
        Navigate(model);
    }

    /// <summary>
    /// Resolves the converter id through the controller, then hands it to DeleteDevice.
    /// </summary>
    private void OnDeleteConverter(object param)
    {
        var axisId = param as string;
        var converterId = _driveOverviewController.GetConverterId(axisId!);

        _driveOverviewController.DeleteDevice(converterId);
    }
    
    /// <summary>
    /// Resolves the motor module id through the controller, then hands it to DeleteDevice.
    /// </summary>
    private void OnDeleteMoMo(object param)
    {
        var axisId = param as string;
        var moMoId = _driveOverviewController.GetMoMoId(axisId!);
        
        _driveOverviewController.DeleteDevice(moMoId);
    }

    /// <summary>
    /// Takes a DC link id, not an axis id; other parameter types are ignored.
    /// </summary>
    private void OnDeleteDcLink(object param)
    {
        if (param is string dcLinkId)
        {
            _driveOverviewController.DeleteDcLink(dcLinkId);
        }
    }
    
    /// <summary>
    /// Shared by the converter and motor module delete commands. Either one is enabled when the
    /// axis has a converter, a motor module or a combi internal motor module; any other state, or
    /// an unknown axis, disables both.
    /// </summary>
    private bool OnCanDeleteConverterOrMoMo(object param)
    {
        var axisId = param as string;
        var axisModel = AxisList?.FirstOrDefault(model => model.AxisId == axisId);
        if (axisModel == null)
        {
            return false;
        }
        return (axisModel.FreqConvOrMoMoStatus is FreqConvOrMoMoState.HasFreqConv or FreqConvOrMoMoState.HasMoMo) || 
               (axisModel.FreqConvOrMoMoStatus is FreqConvOrMoMoState.CombiInternalMoMo);
    }

    /// <summary>
    /// Null or empty ids return early, including non-string parameters that "as" turns into null.
    /// </summary>
    private void OnDeleteAxis(object param)
    {
        var axisId = param as string;
        if (string.IsNullOrEmpty(axisId))
        {
            return;
        }
        _driveOverviewController.DeleteAxis(axisId);
    }

    private void OnSelectAxisPart(object param)
    {
        //nothing to do here
    }

    /// <summary>
    /// Helper used by the create handlers. A null model, for example when the axis was not found,
    /// is skipped; otherwise the device opens in its default module.
    /// </summary>
    private void Navigate(DeviceModel? model)
    {
        if (model != null)
        {
            _navigation.Navigate(model.DeviceId, model.DefaultModule);
        }
    }

    /// <summary>
    /// Opens the cached portfolio selection module for the given axis.
    /// </summary>
    private void OnGotoPortfolioSelection(string axisId)
    {
        _navigation.Navigate(axisId, _PortfolioSelectionModule);
    }

    /// <summary>
    /// Renaming goes through the shared axis dialog, opened on its General tab for that axis.
    /// </summary>
    private void OnRenameAxis(string axisId)
    {
        var options = new AxisDialogOptions
        {
            AxisId = axisId,
            Tab = AxisDialogTab.General
        };

        _axisDialogOpener.OpenDialog(options);
    }

    /// <summary>
    /// The copy goes to the group currently selected in the toolbar. With no toolbar or no
    /// selection, the group id passed is null.
    /// </summary>
    private void OnDuplicateAxis(string axisId)
    {
        var groupId = Toolbar?.SelectedGroup?.GroupId;
        _driveOverviewController.DuplicateAxis(axisId, groupId);
    }

    /// <summary>
    /// Requires the axis to have a single-axis drive type; an unknown axis makes the comparison
    /// false. The selected group must not be one of the project's multi-axes, so selecting
    /// multi-axis group M1 disables duplication even for a single axis. With no selection the id is
    /// null, which matches only a multi-axis whose Id is null.
    /// </summary>
    private bool OnCanDuplicateAxis(string axisId)
    {
        var axisOfGroups = _project.GetAxis(axisId)?.GetPortfolioSettings().GetAxisDriveType() == Shared.Common.DomainModel.Commons.Enums.AxisDriveType.SingleAxis;
        var targetGroupId = Toolbar?.SelectedGroup?.GroupId;
        var groupCanContainAxis = !_project.GetMultiAxes().Any(x => x.Id == targetGroupId);
        return axisOfGroups && groupCanContainAxis;
    }

    /// <summary>
    /// Subscribes before initializing the controller, so change events raised during controller
    /// initialization already reach ControllerDataChange. Toolbar must be non-null here, as the
    /// constructor leaves it.
    /// </summary>
    public override void Initialize()
    {
        _driveOverviewController.ControllerDataChanged += ControllerDataChange;
        _driveOverviewController.Initialize();
        Toolbar!.Initialize();
    }

    /// <summary>
    /// Reverse order of Initialize. The handler is removed before the controller is deinitialized,
    /// so events from its teardown no longer update this view model.
    /// </summary>
    public override void Deinitialize()
    {
        Toolbar!.Deinitialize();
        _driveOverviewController.ControllerDataChanged -= ControllerDataChange;
        _driveOverviewController.Deinitialize();
    }

    /// <summary>
    /// Reacts only to IsInProgress and Results; other property names fall through the switch
    /// unhandled.
    /// </summary>
    private void ControllerDataChange(object? sender, string property)
    {
        switch (property)
        {
            case nameof(IDriveOverviewController.IsInProgress):
                ToggleState(_driveOverviewController.IsInProgress);
                break;
            case nameof(IDriveOverviewController.Results):
                // The controller's list is copied into a new collection, so the view rebinds once
                // through the setter. A null list yields an empty collection instead of null.
                AxisList = _driveOverviewController.Results.AxisList != null
                    ? new ObservableCollection<AxisModel>(_driveOverviewController.Results.AxisList)
                    : new ObservableCollection<AxisModel>();
                break;
        }
    }
    
    /// <summary>
    /// Busy shows the indicator and hides the list, and idle does the reverse, so exactly one of
    /// them is visible after each call.
    /// </summary>
    private void ToggleState(bool busy)
    {
        if (busy)
        {
            BusyVisible = true;
            AxisListVisible = false;
        }
        else
        {
            BusyVisible = false;
            AxisListVisible = true;
        }
    }
}
