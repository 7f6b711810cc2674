/*
 * Works out and performs the "next" step of the sizer workflow for whichever device the user is on
 * (axis, control unit, control electronics group, DC link or DRIVE-CLiQ adapter). SizerNavigator
 * sends each case to a handler. Each handler asks the side-workflow provider first and then the
 * axis or multi-axis provider for the following module. It then finds the device id to open,
 * creating the device through NavigationDeviceFactory when none exists, records a statistic and
 * navigates. Configure must run before any navigation method, because the services it stores start
 * out null.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Plugin.SizerCore.Navigation;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.SizerCore;

public class SizerNavigator : ISizerNavigator
{
    /// <summary>
    /// Lookup helpers, built once in the constructor and never replaced; only the factory needs
    /// services, which it gets in Configure.
    /// </summary>
    private readonly AxisNavigationDataProvider _axisNavigationDataProvider;
    private readonly MultiAxisNavigationDataProvider _multiAxisNavigationDataProvider;
    private readonly SideWorkFlowNavigationDataProvider _sideWorkflowProvider;
    private readonly NavigationDeviceFactory _navigationDeviceFactory;
    private readonly DeviceIdProvider _deviceIdProvider;

    /// <summary>
    /// Set only by Configure and null until then.
    /// </summary>
    private ISizerNavigationService _navigationService;
    private ISizerModuleResolver _moduleResolver;
    private ISizerModuleNameResolver _moduleNameResolver;
    private IStatisticService _statistics;
    private IProject _project;

    public SizerNavigator()
    {
        _axisNavigationDataProvider = new AxisNavigationDataProvider();
        _sideWorkflowProvider = new SideWorkFlowNavigationDataProvider();
        _deviceIdProvider = new DeviceIdProvider();
        _navigationDeviceFactory = new NavigationDeviceFactory();
        _multiAxisNavigationDataProvider = new MultiAxisNavigationDataProvider();
    }


    public void Configure(
        ISizerNavigationService navigationService,
        ISizerModuleNameResolver moduleNameResolver,
        ISizerModuleResolver moduleResolver,
        IMechanicalSystemsLoader mechanicalSystemsLoader,
        ISizerDesktopGlobalization sizerGlobalization,
        ISizerPluginPopUpService pluginPopupService,
        IStatisticService statistics,
        IProject project)
    {
        _navigationService = navigationService;
        _moduleResolver = moduleResolver;
        _moduleNameResolver = moduleNameResolver;
        _statistics = statistics;
        _project = project;
        // The factory gets the navigation and name services too, so devices it creates can be
        // navigated to directly.
        _navigationDeviceFactory.Configure(
            navigationService,
            moduleNameResolver,
            mechanicalSystemsLoader,
            sizerGlobalization,
            pluginPopupService);
    }

    public void NavigateToDriveOverview() => _navigationService.Navigate(_moduleResolver.ResolveDriveOverviewModule());

    public void NavigateToCableNewOverview() => _navigationService.Navigate(_moduleResolver.ResolveCableNewOverviewModule());

    /// <summary>
    /// Only axes have a cable page; any other adapter is ignored.
    /// </summary>
    public void NavigateToCables(IReadOnlyIdentifiable adapter)
    {
        if (adapter is IAxis)
        {
            NavigateTo(adapter.Id, SizerModule.AxisCableConnection);
        }
    }

    /// <summary>
    /// True if any provider knows a successor for the module. DriveCliqVisualization is listed
    /// separately because NavigateToNext handles it through the control electronics group.
    /// </summary>
    public bool CanNavigateToNext(SizerModule currentModuleId) => _sideWorkflowProvider.IsNavigatable(currentModuleId) ||
                                                                  _axisNavigationDataProvider.IsNavigatable(currentModuleId) ||
                                                                  _multiAxisNavigationDataProvider.IsNavigatable(currentModuleId) ||
                                                                  currentModuleId == SizerModule.DriveCliqVisualization;

    /// <summary>
    /// The type checks run in this order and the first match wins. The control electronics group
    /// and DRIVE-CLiQ branches also require a specific current module. An adapter that matches no
    /// branch leaves the view unchanged.
    /// </summary>
    public void NavigateToNext(IReadOnlyIdentifiable adapter, SizerModule currentModuleId)
    {
        if (adapter is IAxis axis)
        {
            HandleAxisNavigation(axis, currentModuleId);
            return;
        }

        if (adapter is IControlUnitAdapter controlUnit)
        {
            HandleControlUnitNavigation(controlUnit, currentModuleId);
            return;
        }

        if (adapter is IControlElectronicsGroup controlElectronicsGroup && currentModuleId == SizerModule.DriveCliqVisualization)
        {
            HandleControlElectronicsNavigation(controlElectronicsGroup);
            return;
        }

        if (adapter is IDCLink dCLink)
        {
            HandleDcLinkNavigation(dCLink, currentModuleId);
            return;
        }

        if (adapter is IDriveCliqAdapter driveCliqAdapter && currentModuleId == SizerModule.MotorConfigure)
        {
            // The DRIVE-CLiQ adapter's own id is used to look up the control unit, and navigation
            // then continues as if a control unit were current.
            IControlUnitAdapter cu = _project.ControlElectronics.GetControlUnit(driveCliqAdapter.Id);
            HandleControlUnitNavigation(cu, currentModuleId);
        }
    }

    /// <summary>
    /// Falls back to the drive overview when the module has no resolvable full name, so the user
    /// always ends up on some page.
    /// </summary>
    private void NavigateTo(string deviceId, SizerModule module)
    {
        string moduleName = _moduleNameResolver?.ResolveFullName(module);
        if (!string.IsNullOrEmpty(moduleName))
        {
            _navigationService.Navigate(deviceId, moduleName);
        }
        else
            NavigateToDriveOverview();
    }

    /// <summary>
    /// Chooses where to go after ChangeGear. An existing load cycle comes first, then an existing
    /// mechanical system. If neither exists, mechanics are created from the motion profile.
    /// </summary>
    private void NavigateToMechanicsConfigure(IAxis axis)
    {
        ILoadCycle loadCycle = axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();
        if (loadCycle != null)
        {
            // The checks run in order: import, then constant load, then characteristic. A load
            // cycle that is none of these opens the generic Mechanics page.
            SizerModule module = loadCycle.IsLoadCycleImport() ? SizerModule.LoadCycleConfigure :
                loadCycle.IsConstantLoad() ? SizerModule.ConstantLoadConfigure :
                loadCycle.IsLoadCharacteristic() ? SizerModule.LoadCharacteristicConfigure :
                SizerModule.Mechanics;
            NavigateTo(loadCycle.Id, module);
            return;
        }

        string ms = axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem()?.Id;
        if (!string.IsNullOrEmpty(ms))
        {
            NavigateTo(ms, SizerModule.MechanicsConfigure);
        }
        else
        {
            _navigationDeviceFactory.CreateMechanicsFromMotionProfileAndNavigateToIt(axis);
        }
    }

    public void NavigateToDqTopology(string id)
    {
        // The DQ editor's selected device is set before the topology module is opened.
        _project.SetSelectedDeviceIdOnDqEditor(id);
        _navigationService.Navigate(_moduleResolver.ResolveDriveCliqTopologyModule());
    }

    /// <summary>
    /// Succeeds only for a frequency converter whose DRIVE-CLiQ has a topology. On false the caller
    /// goes on with the normal axis sequence.
    /// </summary>
    private bool TryNavigateToDriveCliqTopology(IAxis axis)
    {
        if (axis.GetConverter() is not IFrequencyConverter fc)
        {
            return false;
        }

        if (!fc.DriveCliq.HasTopology())
        {
            return false;
        }

        string fcId = fc.Id;
        _project.SetSelectedDeviceIdOnDqEditor(fcId);
        _navigationService.Navigate(_moduleResolver.ResolveDriveCliqTopologyModule());
        return true;
    }

    /// <summary>
    /// The keys keep their trailing colons. For example, DriveCliqVisualization to
    /// ControlUnitGeneric gives {"source:": "DriveCliqVisualization", "target:":
    /// "ControlUnitGeneric"}.
    /// </summary>
    private static Dictionary<string, string> CreateStatParams(SizerModule current, SizerModule next) => new()
    {
        { "source:", current.ToString() },
        { "target:", next.ToString() }
    };

    /// <summary>
    /// Returns the side workflow's successor, or null when the module is not part of it.
    /// </summary>
    private SizerModule? IsSideWorkflowModule(SizerModule currentModuleId) => _sideWorkflowProvider.GetNext(currentModuleId);

    /// <summary>
    /// ChangeGear always branches to the mechanics pages. AxisCableConnection branches to the
    /// topology only when one exists. In every other case the side workflow's successor is used
    /// before the axis sequence.
    /// </summary>
    private void HandleAxisNavigation(IAxis axis, SizerModule currentModuleId)
    {
        if (currentModuleId == SizerModule.ChangeGear)
        {
            NavigateToMechanicsConfigure(axis);
            return;
        }

        if (currentModuleId == SizerModule.AxisCableConnection && TryNavigateToDriveCliqTopology(axis))
        {
            return;
        }

        SizerModule? nextPage = IsSideWorkflowModule(currentModuleId);
        if (!nextPage.HasValue)
        {
            nextPage = _axisNavigationDataProvider.GetNextModuleInAxis(currentModuleId, axis);
        }

        // With no successor nothing is recorded and the view stays as it is; unlike the control
        // unit and DC link handlers, there is no fallback to the overview.
        if (nextPage.HasValue)
        {
            _statistics.Record(StatisticEventId.NavigateByNextButton, CreateStatParams(currentModuleId, nextPage.Value));
            if (nextPage == SizerModule.DriveOverview)
            {
                // The drive overview is opened without a device id.
                _navigationService.Navigate(_moduleResolver.ResolveDriveOverviewModule());
            }
            else
            {
                // The converter dimensioning page shows the converter device (its module reads the
                // device's group as the axis), so it takes the device id like the other pages.
                string deviceid = _deviceIdProvider.GetDeviceIDUnderAxis(axis, nextPage.Value);
                AddDeviceToAxisBeforaNavigateToIt(axis, nextPage, deviceid);
            }
        }
    }

    /// <summary>
    /// If the axis has no device for the target page yet, the factory creates one and returns its
    /// id. This keeps NavigateTo from receiving an empty id.
    /// </summary>
    private void AddDeviceToAxisBeforaNavigateToIt(IAxis axis, SizerModule? nextPage, string deviceid)
    {
        if (string.IsNullOrEmpty(deviceid))
        {
            deviceid = _navigationDeviceFactory.CreateAxisDeviceAndReturnID(axis, nextPage.Value);
        }

        NavigateTo(deviceid, nextPage.Value);
    }

    /// <summary>
    /// Control units take their successor from the side workflow first and then from the multi-axis
    /// control unit sequence. With no successor they return to the drive overview.
    /// </summary>
    private void HandleControlUnitNavigation(IControlUnitAdapter controlUnit, SizerModule currentModuleId)
    {
        SizerModule? nextPage = IsSideWorkflowModule(currentModuleId);
        if (!nextPage.HasValue)
        {
            nextPage = _multiAxisNavigationDataProvider.GetNextModuleCu(currentModuleId);
        }

        if (nextPage.HasValue)
        {
            string id;
            if (nextPage == SizerModule.ConverterDimension)
            {
                // The converter dimensioning page needs the id two levels up: the control unit's
                // parent is the control electronics, whose ParentId is used. If that lookup
                // returns null, the id passed on is null.
                id = _project.ControlElectronics.GetControlElectronics(((IReadonlyControlUnitAdapter)controlUnit).ParentId)?.ParentId;
            }
            else
            {
                id = controlUnit.Id;
            }

            _statistics.Record(StatisticEventId.NavigateByNextButton, CreateStatParams(currentModuleId, nextPage.Value));
            NavigateTo(id, nextPage.Value);
        }
        else
            NavigateToDriveOverview();
    }

    /// <summary>
    /// Opens the group's first control unit on the generic control unit page, or the drive overview
    /// when the group has none.
    /// </summary>
    private void HandleControlElectronicsNavigation(IControlElectronicsGroup controlElectronicsGroup)
    {
        string cuId = controlElectronicsGroup.GetFirstControlUnitDeviceId();
        if (string.IsNullOrEmpty(cuId))
        {
            NavigateToDriveOverview();
        }
        else
        {
            NavigateTo(cuId, SizerModule.ControlUnitGeneric);
        }
    }

    private void HandleDcLinkNavigation(IDCLink dCLink, SizerModule currentModuleId)
    {
        // The DC link type is read up front because the multi-axis provider uses it to choose the
        // successor.
        AxisDriveType? type = dCLink.GetDCLinkType();
        SizerModule? nextPage = IsSideWorkflowModule(currentModuleId);
        if (!nextPage.HasValue)
        {
            nextPage = _multiAxisNavigationDataProvider.GetNextModuleInDcLink(currentModuleId, type);
        }

        if (nextPage.HasValue)
        {
            string deviceId;
            if (nextPage.Value == SizerModule.ConverterDimension)
            {
                // Converter dimensioning opens the DC link's parent device rather than a device
                // under the link.
                deviceId = dCLink.ParentId;
            }
            else
            {
                deviceId = _deviceIdProvider.GetDeviceIdUnderDcLink(dCLink, nextPage.Value);
                if (string.IsNullOrEmpty(deviceId))
                {
                    // If no device exists under the DC link for the target page, a line module is
                    // created, so the page always has a device to open.
                    deviceId = _navigationDeviceFactory.CreateLinemodule(dCLink);
                }
            }

            // The statistic is recorded only after the device id is settled, including any newly
            // created device.
            _statistics.Record(StatisticEventId.NavigateByNextButton, CreateStatParams(currentModuleId, nextPage.Value));
            NavigateTo(deviceId, nextPage.Value);
        }
        else
            NavigateToDriveOverview();
    }
}
