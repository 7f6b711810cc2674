/*
 * Turns plugin navigation requests into selection and view changes in the host. Targets given by
 * id, device, group or navigable are looked up in the solution graph and selected through the
 * business state machine. Module switches go to the application state machine, and side bar
 * modules go out as messenger messages. Most overloads select a target first and then switch the
 * module, so the module opens for the newly selected device, project or solution. An id is looked
 * up as a device first and then as a project.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginNavigationService : INavigationService
{
    public PluginNavigationService(IStateMachineClientApplication application,
        IStateMachineClientBusiness business,
        IMessenger messenger,
        ISolutionGraph graph,
        IProductApplicationService productApplicationService,
        IRegionService regionService)
    {
        _application = application;
        _business = business;
        _messenger = messenger;
        _graph = graph;
        _productApplicationService = productApplicationService;
        _regionService = regionService;
        _currentNavigables = new();
    }

    private void GoToProjectView()
    {
        _messenger.Publish(new ProjectViewActivatedTechMessage(this));
    }

    /// <summary>
    /// Returns false and leaves the selection alone when the id is not a device in the graph, so
    /// callers can fall back to the group lookup.
    /// </summary>
    private bool NavigateDevice(string deviceId)
    {
        Device? device = _graph.GetIdentifiable<Device>(deviceId);
        if (device is null)
        {
            return false;
        }

        _business.SelectDevice(device);
        return true;
    }

    private bool NavigateGroup(string groupId)
    {
        Project? project = _graph.GetIdentifiable<Project>(groupId);
        if (project is null)
        {
            return false;
        }

        _business.SelectProject(project);

        return true;
    }

    /// <summary>
    /// The module is switched even when the group id is not found, because the result of
    /// NavigateGroup is not checked.
    /// </summary>
    private void NavigateGroup(string groupId, string moduleId)
    {
        NavigateGroup(groupId);
        NavigateProgramModule(moduleId);
    }

    /// <summary>
    /// In ModuleInPortalSelectedState the module id goes out as a portal module selection. In any
    /// other state it goes out as a project module selection.
    /// </summary>
    private void NavigateProgramModule(string moduleId)
    {
        if (_application.GetCurrentState() is ModuleInPortalSelectedState)
        {
            _application.Process(new PortalModuleSelectedTechMessage(this, moduleId));
        }
        else
        {
            _application.Process(new ProjectModuleSelectedTechMessage(this, moduleId));
        }
    }

    /// <summary>
    /// Side bar modules are opened by a message rather than through the state machine, and always
    /// on the right side bar.
    /// </summary>
    private void NavigateSideBarModule(string moduleId)
    {
        _messenger.Publish(new SelectSideBarModuleMessage(this, moduleId, SideBarLocation.Right));
    }

    private void NavigateSolution()
    {
        Solution solution = _graph.GetSolution();
        _business.SelectProject(solution);
    }

    public void Hide(SideBarPluginModule module)
    {
        _regionService.HideModule(module.ModuleId, "RightSideBar");
    }

    /// <summary>
    /// Unlike the other overloads, a null navigable is ignored instead of throwing. The navigable
    /// is handed this service in NavigateTo and navigates through it. It stays in
    /// _currentNavigables only while that call runs; if NavigateTo throws, the Remove is skipped.
    /// </summary>
    public void Navigate(INavigable navigable)
    {
        if (navigable is null)
        {
            return;
        }

        _currentNavigables.Add(navigable);
        navigable.NavigateTo(this);
        _currentNavigables.Remove(navigable);
    }

    /// <summary>
    /// Both arguments are checked before anything changes, and an empty module id throws
    /// ArgumentNullException. The module switch runs only after the navigable's own navigation.
    /// </summary>
    public void Navigate(INavigable navigable, string moduleId)
    {
        ArgumentNullException.ThrowIfNull(navigable);
        if (string.IsNullOrEmpty(moduleId))
        {
            throw new ArgumentNullException(nameof(moduleId));
        }

        Navigate(navigable);
        NavigateProgramModule(moduleId);
    }

    public void Navigate(INavigable navigable, ProgramModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        Navigate(navigable, module.ModuleId);
    }

    /// <summary>
    /// Device ids win: the group lookup runs only when no device has this id. An id that matches
    /// neither changes nothing, and an empty string is not rejected here, unlike in
    /// Navigate(string, string).
    /// </summary>
    public void Navigate(string targetId)
    {
        ArgumentNullException.ThrowIfNull(targetId);

        if (!NavigateDevice(targetId))
        {
            NavigateGroup(targetId);
        }
    }

    public void Navigate(IReadOnlyDevice device)
    {
        ArgumentNullException.ThrowIfNull(device);
        NavigateDevice(device.Id);
    }

    public void Navigate(string targetId, string moduleId)
    {
        if (string.IsNullOrEmpty(targetId))
        {
            throw new ArgumentNullException(nameof(targetId));
        }

        if (string.IsNullOrEmpty(moduleId))
        {
            throw new ArgumentNullException(nameof(moduleId));
        }

        if (!NavigateDevice(targetId))
        {
            NavigateGroup(targetId);
        }

        // The device configurator takes its own path through GoToAppModuleHelper. When targetId
        // named a project rather than a device, device is null here.
        if (moduleId == ProgramModule.DeviceConfigurator.ModuleId)
        {
            Device? device = _graph.GetIdentifiable<Device>(targetId);
            GoToAppModuleHelper.GoToConfigurator(this, device, _graph, _productApplicationService, _business,
                _application);
        }
        else
        {
            NavigateProgramModule(moduleId);
        }
    }

    public void Navigate(string deviceId, ProgramModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        Navigate(deviceId, module.ModuleId);
    }

    public void Navigate(IReadOnlyDevice device, string moduleId)
    {
        ArgumentNullException.ThrowIfNull(device);

        Navigate(device.Id, moduleId);
    }

    public void Navigate(IReadOnlyDevice device, ProgramModule module)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(module);

        Navigate(device.Id, module.ModuleId);
    }

    public void Navigate(IReadOnlyGroup group)
    {
        ArgumentNullException.ThrowIfNull(group);
        NavigateGroup(group.Id);
    }

    public void Navigate(IReadOnlyExtensibleGroup group, ProgramModule module)
    {
        ArgumentNullException.ThrowIfNull(group);
        ArgumentNullException.ThrowIfNull(module);

        NavigateGroup(group.Id, module.ModuleId);
    }

    public void Navigate(IReadOnlyExtensibleGroup group)
    {
        ArgumentNullException.ThrowIfNull(group);
        NavigateGroup(group.Id);
    }

    /// <summary>
    /// General and plugin sub modules keep the current selection. They only switch to the project
    /// view before opening the module.
    /// </summary>
    public void Navigate(GeneralPluginModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        GoToProjectView();
        NavigateProgramModule(module.ModuleId);
    }

    /// <summary>
    /// Order matters: project view first, then the solution is selected as the project, then the
    /// module, so a global module opens on the whole solution.
    /// </summary>
    public void Navigate(GlobalProgramModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        GoToProjectView();
        NavigateSolution();
        NavigateProgramModule(module.ModuleId);
    }

    /// <summary>
    /// Side bar modules select the solution but do not publish the project view message.
    /// </summary>
    public void Navigate(SideBarPluginModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        NavigateSolution();
        NavigateSideBarModule(module.ModuleId);
    }

    public void Navigate(PluginSubModule module)
    {
        ArgumentNullException.ThrowIfNull(module);

        GoToProjectView();
        NavigateProgramModule(module.ModuleId);
    }

    private readonly IStateMachineClientApplication _application;
    private readonly IStateMachineClientBusiness _business;
    private readonly HashSet<INavigable> _currentNavigables;
    private readonly ISolutionGraph _graph;
    private readonly IMessenger _messenger;
    private readonly IProductApplicationService _productApplicationService;
    private readonly IRegionService _regionService;
}
