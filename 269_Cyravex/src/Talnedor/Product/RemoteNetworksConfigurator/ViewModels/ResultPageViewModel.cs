/*
 * Result page of the remote networks configurator: it runs a ResultCalculator over the core's
 * model, stores the finished result and turns a successful result into project content.
 * CreateDevices splits the result graph into subgraphs and sends network roots to the solution and
 * all other roots to the chosen project. It also adds every logical or physical connection that no
 * subgraph already holds, all through one AddConnectedSubGraphsCommand shown under a waiting
 * popup. The project tree and its selection are rebuilt from the global solution graph on Refresh
 * and whenever the core reports changed projects. Only the latest calculator is tracked, in
 * _calculator.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels;

public class ResultPageViewModel : ResultPageViewModelBase
{
    /// <summary>
    /// Most recent calculator; every start replaces it with a new one, and it stays set after its
    /// run completes.
    /// </summary>
    private ResultCalculator _calculator;

    public readonly ServiceWrapper ServiceWrapper;

    public ResultPageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper serviceWrapper)
        : base(core, core.GetPage("Result"), "RemoteNetworksConfigurator", null)
    {
        ServiceWrapper = serviceWrapper;
    }

    public override bool DisableIfInvisible => false;

    /// <summary>
    /// An unsuccessful result creates nothing and shows no popup.
    /// </summary>
    protected override void CreateDevices(Project project, string newProjectNameId, ConfiguratorResultBase result)
    {
        if (!result.Successful)
        {
            return;
        }

        var core = Core;

        try
        {
            // The popup is closed in the finally block, so an exception thrown while building or
            // running the command still closes it.
            core.StartWaitingPopup("RemoteNetworksConfigurator.WaitingPopup.Title",
                "RemoteNetworksConfigurator.WaitingPopup.Text");

            var solution = ServiceWrapper.GlobalSolutionGraph.GetSolution();

            var logicalConnections = result.ResultGraph.GetIdentifiableAssociations<LogicalConnection>();
            var connections = result.ResultGraph.GetIdentifiableAssociations<Connection>();

            var command = new AddConnectedSubGraphsCommand();

            foreach (var subGraphRoot in result.SubGraphRoots)
            {
                // Network roots go to the solution level and every other root goes to the project
                // passed in; e.g. a network and two other roots yield three entries, one aimed at
                // the solution and two at project.
                var target = subGraphRoot is Network ? (Project)solution : project;
                var subGraph = result.ResultGraph.CreateSubGraph(subGraphRoot);

                command.SubGraphMetaInfos.Add(new SubGraphMetaInfo { SubGraph = subGraph, Target = target });
            }

            // A connection is added on its own only when no subgraph holds it, so a connection
            // that is already part of a subgraph is not added a second time.
            var notAddedConnections = logicalConnections.OfType<IdentifiableAssociation>().Concat(connections)
                .Where(a => !Exists(command.SubGraphMetaInfos, a));

            command.Connections.AddRange(notAddedConnections);
            command.DoNotAdjustProjectName = true;

            command.NewProjectNameId = newProjectNameId;

            // With no name id, NewProjectParent stays unset; with one, the new project is placed
            // under the project found for the core's current device.
            if (newProjectNameId != null)
            {
                var device = (Device)Core.GetCurrentDevice();
                var defaultProject = ServiceWrapper.GlobalSolutionGraph.GetProject(device);
                command.NewProjectParent = defaultProject;
            }

            command.Execute((object)null!);
        }
        finally
        {
            core.StopWaitingPopup();
        }
    }

    /// <summary>
    /// True when any subgraph in the list contains the identifiable; an empty list yields false.
    /// </summary>
    private static bool Exists(IList<SubGraphMetaInfo> subGraphMetaInfos, IIdentifiable<string> identifiable)
    {
        return subGraphMetaInfos.Select(s => s.SubGraph).Any(g => g.ExistsIdentifiable(identifiable));
    }

    protected override string GetDefaultProjectName(Project parent, string defaultProjectNameId)
    {
        return BusinessCommandHelper.CreateProjectName(Core.TextAppComponent, ServiceWrapper.GlobalSolutionGraph, parent, defaultProjectNameId);
    }

    /// <summary>
    /// The old selection is matched by its Project in the rebuilt flat list, because the project
    /// view model objects are replaced; if it is gone, or nothing was selected and the default
    /// project is not found, the root node is selected.
    /// </summary>
    private void OnAvailableProjectsChanged()
    {
        var selected = SelectedProject;

        var rootProject = GetRootProjectViewModel(ServiceWrapper.GlobalSolutionGraph);
        ProjectRoots = new ObservableCollection<ProjectViewModel> { rootProject };

        var flatList = new ObservableCollection<ProjectViewModel>(rootProject.GetAsFlatList());

        if (selected == null)
        {
            var defaultProject = ServiceWrapper.GlobalSolutionGraph.GetDefaultProject();
            var selectedProject = flatList.FirstOrDefault(p => p.Project == defaultProject);
            SelectedProject = selectedProject ?? ProjectRoots.FirstOrDefault();
        }
        else
        {
            var selectedProject = flatList.FirstOrDefault(p => p.Project == selected.Project);
            SelectedProject = selectedProject ?? ProjectRoots.FirstOrDefault();
        }

        RaisePropertyChanged("ProjectRoots");
        RaisePropertyChanged("SelectedProject");
    }

    public override void Refresh()
    {
        base.Refresh();

        // Handlers are removed before they are added, so repeated Refresh calls leave one
        // subscription each, and the rebuild below runs while they are detached.
        Core.ModelChanged -= OnModelChanged;
        Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;
        OnAvailableProjectsChanged();

        // Relies on the call above having set SelectedProject; the default project name is derived
        // under that project.
        NewProjectName = GetDefaultProjectName(base.SelectedProject.Project, "RemoteNetworksConfigurator.ProjectNameId");

        Core.ModelChanged += OnModelChanged;
        Core.AvailableProjectsChanged += OnAvailableProjectsChanged;
    }

    public override void Reset()
    {
        base.Reset();
        // Detaching here keeps model and project changes from reaching the page after a reset
        // until Refresh attaches the handlers again.
        Core.ModelChanged -= OnModelChanged;
        Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;
    }

    protected override void StartCalculation()
    {
        // Each start creates a fresh calculator that runs in the background and reports through
        // Completed.
        CalculationFinished = false;
        _calculator = new ResultCalculator(ServiceWrapper, Core.Model);
        _calculator.Completed += OnCalculationCompleted;
        _calculator.Start();
    }

    protected override void CancelCalculation()
    {
        if (_calculator == null)
        {
            return;
        }

        // Detaching before Cancel keeps a late Completed event from the cancelled run from
        // overwriting Result.
        _calculator.Completed -= OnCalculationCompleted;
        _calculator.Cancel();
    }

    private void OnCalculationCompleted(object sender, ResultCalculatedEventArgsBase e)
    {
        if (_calculator != null)
        {
            // The handler is taken off the calculator held in _calculator before the result is
            // stored and the page is refreshed, so it runs once for that calculator.
            _calculator.Completed -= OnCalculationCompleted;
        }

        Result = e.Result;
        RefreshAfterCalculation();
    }

    /// <summary>
    /// Synchronous path: any running calculation is cancelled, a new calculator is built but never
    /// started, and its CreateAllDevices result is returned directly instead of going through
    /// Completed.
    /// </summary>
    public ConfiguratorResultBase StartAndGetCalculationResult()
    {
        CalculationFinished = false;
        CancelCalculation();
        _calculator = new ResultCalculator(ServiceWrapper, Core.Model);
        CalculationFinished = true;

        return _calculator.CreateAllDevices();
    }
}
