/*
 * Backs the drive overview screen: it builds the filtered list of axis rows, publishes it through
 * ControllerDataChanged, and carries out row actions by forwarding them to the project's axes. A
 * DriveOverviewRefreshController created in the constructor calls HandleChangeOrCreated whenever
 * the project signals a relevant change. Initialize must be called to start refreshes and
 * Deinitialize to stop them. Each refresh sets IsInProgress true and then false around
 * ApplyFilter, and raises Results only if the filtered list differs from the last one. The id
 * lookups return null when the axis or the device is absent.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DriveOverview.UI.Backend.AxisModelBuilder;
using Desktop.DriveOverview.UI.Backend.DeviceModels;
using Desktop.Load.UI.SelectorFrontend.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Linq;
using Shared.Base.GuidPool;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Motor.Infrastructure.Adapter.Interfaces;



namespace Desktop.DriveOverview.UI.Backend;

public class DriveOverviewController : IDriveOverviewController, IController
{
    private readonly IMechanicalSystemsLoader _mechanicalSystemsLoader;
    private readonly IProject _project;
    private readonly AxisModelBuilder.AxisModelBuilder _axisModelBuilder;
    private readonly ISizerPluginPopUpService _pluginPopupService;
    private readonly ISizerNavigationService _navigationService;
    private readonly ISizerModuleNameResolver _moduleNameResolver;
    private readonly ISizerDesktopGlobalization _sizerGlobalization;
    private readonly DriveOverviewRefreshController _refreshController;

    public DriveOverviewController(
        ISizerModuleNameResolver moduleNameResolver,
        IMechanicalSystemsLoader mechanicalSystemsLoader,
        IProject project,
        IChangeObserver changeObserver,
        ISizerPluginPopUpService pluginPopupService,
        ISizerNavigationService navigationService,
        ISizerDesktopGlobalization sizerGlobalization,
        ISS_GetImageId getImageId
        )
    {
        _mechanicalSystemsLoader = mechanicalSystemsLoader;
        _project = project;
        _navigationService = navigationService;
        _pluginPopupService = pluginPopupService;
        _moduleNameResolver = moduleNameResolver;
        _sizerGlobalization = sizerGlobalization;
        // Built here rather than injected; in this class only ApplyFilter uses it.
        _axisModelBuilder = new AxisModelBuilder.AxisModelBuilder(moduleNameResolver, getImageId, project, sizerGlobalization);
        // HandleChangeOrCreated becomes the refresh callback; it runs once during Initialize and
        // again on each matching notification or sorting-setting change.
        _refreshController = new DriveOverviewRefreshController(_project, changeObserver, HandleChangeOrCreated);
    }

    /// <summary>
    /// Set true before and false after each refresh; listeners learn of both changes through
    /// ControllerDataChanged.
    /// </summary>
    public bool IsInProgress { get; set; }
    /// <summary>
    /// Holds the last published filtered list; ApplyFilter assigns a new list here only when the
    /// content differs.
    /// </summary>
    public AxisData Results { get; set; }

    private void InvokeEvent(string propertyName)
    {
        // The argument is the property name, which is how listeners tell an IsInProgress change
        // from a Results change.
        ControllerDataChanged?.Invoke(this, propertyName);
    }

    public event EventHandler<string> ControllerDataChanged;

    public void Deinitialize() => _refreshController.Deinitialize();

    public void Initialize() => _refreshController.Initialize();

    private void HandleChangeOrCreated()
    {
        IsInProgress = true;
        InvokeEvent(nameof(IsInProgress));
        // ApplyFilter runs synchronously, so both IsInProgress events fire before this method
        // returns.
        var hasChanged = ApplyFilter();
        this.IsInProgress = false;
        InvokeEvent(nameof(IsInProgress));
        // Invoke results change only when it there is change, this is to avoid unnecessary refresh of the data grid
        if (hasChanged)
        {
            InvokeEvent(nameof(Results));            
        }
    }

    public void DeleteAxis(string axisId)
    {
        _project.RemoveAxis(axisId);
    }

    public void DeleteDevice(string deviceId)
    {
        // Finds the axis that owns the device; if no axis owns it, nothing is removed.
        _project.GetAxisByDevice(deviceId)?.RemoveDevice(deviceId);
    }

    public string GetMotorId(string axisId)
    {     
        IAxis axis = _project?.GetAxis(axisId);
        return axis?.GetMotorDeviceId();
    }

    public string GetConverterId(string axisId)
    {
        IAxis axis = _project?.GetAxis(axisId);
        return axis?.GetFrequencyConverter()?.Id;
    }

    public string GetMoMoId(string axisId)
    {
        IAxis axis = _project?.GetAxis(axisId);
        return axis?.GetMotorModule()?.Id;
    }

    public string GetLoadCycleId(string axisId)
    {
        IAxis axis = _project?.GetAxis(axisId);
        // Past the load adapter, the chain to the load group and then the load cycle yields null
        // at the first missing link.
        return axis?.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle()?.Id;
    }

    public string GetSpindleWithLoadPointsId(string axisId)
    {
        IAxis axis = _project?.GetAxis(axisId);
        return axis?.GetLoadAdapter().GetLoadGroup()?.GetSpindleWithLoadPoints()?.Id;
    }

    public string GetMechanicsOnlyId(string axisId)
    {
        IAxis axis = _project?.GetAxis(axisId);
        return axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem()?.Id;
    }

    public string GetMotionProfileId(string axisId)
    {
        IAxis axis = _project?.GetAxis(axisId);
        return axis?.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.Id;
    }

    /// <summary>
    /// Builds fresh rows, drops the axes marked as filtered, and stores the list only if it differs
    /// from Results. The return value tells the caller whether to publish Results.
    /// </summary>
    public bool ApplyFilter()
    {
        AxisData tempResults = _axisModelBuilder.GetAxisData();
        // No data from the builder counts as no change, so Results keeps its previous list.
        if (tempResults == null) return false;

        for (int i = 0; i < tempResults.AxisList.Count; i++)
        {
            AxisModel axis = tempResults.AxisList[i];
            if (_project.GetAxis(axis.AxisId).GetAxisIsFilteredInOverview())
            {
                tempResults.AxisList.RemoveAt(i);
                // Stepping back after RemoveAt makes the loop check the element that moved into
                // slot i. Example: removing index 2 of 5 moves the old index 3 to index 2, and the
                // next pass visits it.
                i--;
            }
        }

        // No change detected
        if (AxisDataCompare.AreEqual(tempResults, Results)) return false;
        // Result change detected
        Results = tempResults;
        return true;
    }

    /// <summary>
    /// Rejects a null or empty id without asking the project, and returns false when no axis has
    /// that id; each create method below returns early on false.
    /// </summary>
    private bool GetAxis(string axisId, out IAxis axis)
    {
        if (string.IsNullOrEmpty(axisId))
        {
            axis = null;
            return false;
        }

        axis = this._project.GetAxis(axisId);
        return axis is not null;
    }

    public void CreateFrequencyConverterOrMoMoInAxis(string axisId)
    {
        if (!GetAxis(axisId, out var axis)) return;

        // Single-axis drives get a frequency converter; all other drive types get a motor module.
        if (axis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis())
        {
            axis.CreateFrequencyConverter();
        }
        else
        {
            axis.CreateMotorModule();
        }
    }
    
    public void CreateMotorInAxis(string axisId)
    {
        if (!GetAxis(axisId, out var axis)) return;

        // Axes set up for a third-party motor get an alien motor instead of a catalogue motor.
        if (axis.IsAxisWithAlienMotor())
        {
            axis.CreateAlienMotor();
        }
        else
        {
            axis.CreateMotor();
        }
    }

    public IMotor CreateDriveSystemInAxis(string axisId)
    {
        // Returns null when the id is empty or unknown.
        if (!GetAxis(axisId, out var axis)) return null;

        return axis.CreateDriveSystem();
    }

    public void CreateMechanicsInAxis(string axisId, MechanicsState currentMechanicsState)
    {
        if (!GetAxis(axisId, out var axis)) return;

        // Any other mechanics state leaves the axis unchanged.
        switch (currentMechanicsState)
        {
            case MechanicsState.NoMechanics:
                // Passing true gives the selection dialog no fixed model type.
                CreateMechanicsAndMotionProfile(axis, true);
                break;

            case MechanicsState.MotionProfileOnly:
                CreateMotionProfile(axis);
                break;

            case MechanicsState.MechanicsOnly:
                // Passing false gives the dialog the model type of the axis's current motion
                // profile, or null if there is none.
                CreateMechanicsAndMotionProfile(axis, false);
                break;
        }
    }

    void CreateMotionProfile(IAxis axis)
    {
        // Defaults to a rotary model unless the axis already has a mechanical system definition,
        // in which case its model type is reused.
        ModelType targetModelType = ModelType.RotaryModel;
        if (axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem().TryGetMechanicalSystemDefinition(out MechanicalSystemDefinition existingMsd) == true)
        {
            targetModelType = existingMsd.ModelType;
        }

        // Picks the first definition of the mechanical-system device type whose model type
        // matches.
        var mechanicsDeviceSelection = _mechanicalSystemsLoader.GetMechanicalSystemDefinitions()
            .FirstOrDefault(x => x.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId && x.ModelType == targetModelType);

        axis.GetLoadAdapter().CreateOrDeleteLoadDevice(mechanicsDeviceSelection.DeviceTypeId, mechanicsDeviceSelection, CreateDeviceOptions.TraversingOnly);
    }
    
    void CreateMechanicsAndMotionProfile(IAxis axis, bool createMotionprofile)
    {
        var loadAdapter = axis.GetLoadAdapter();
        var selectViewModel = new SelectLoadViewModel(
            loadAdapter,
            this._mechanicalSystemsLoader,
            this._navigationService,
            this._moduleNameResolver,
            this._sizerGlobalization,
            this._pluginPopupService,
            false,
            createMotionprofile ? null : axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.GetAssignedModelType());

        var popupDefinition = new SizerPopupDefinition
        {
            Content = selectViewModel,
            TitleTextId = "ID_SelectMechanicalSystem",
            OkCommand = selectViewModel.OkCommand,
            CancelCommand = selectViewModel.CancelCommand,
            Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
            HeaderButtons = SizerPopupHeaderButtons.Close,
            CloseCommand = selectViewModel.CancelCommand,
        };
        // Nothing is created here directly; what happens next depends on the view model's OK and
        // Cancel commands.
        _pluginPopupService?.ShowModal(popupDefinition);
    }

    public void DuplicateAxis(string axisId, string targetGroupId)
    {
        var source = _project.GetAxis(axisId);
        // The copy is made by the project, using the source axis and the given target group id.
        _project.DuplicateAxisInSourceAxisGroup(source, targetGroupId);
    }

    public string GetAxisName(string axisId)
    {
        return _project.GetAxis(axisId)?.Name;
    }

    public void DeleteCpu(string axisId)
    {
        _project.ControlElectronics.RemoveAxisFromMotionControl(axisId);
    }

    public void DeleteDcLink(string deviceId)
    {
        _project.DeleteDCLink(deviceId);
    }
}
