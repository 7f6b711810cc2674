/*
 * Drives the result page of the identification-plant configurator. It runs a ResultCalculator over
 * the main model and the RFID and code-reader models, shows the outcome, and turns a successful
 * result into devices by executing one AddConnectedSubGraphsCommand. It also keeps the project
 * tree and the selected project in step with the solution graph. The constructor subscribes to
 * ModelChanged and AvailableProjectsChanged, Refresh detaches ModelChanged while it rebuilds
 * project state, and Reset unsubscribes both and cancels any running calculation. Results come
 * either through StartCalculation and the Completed event or synchronously from
 * StartAndGetCalculationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core.ResultCalculation;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator.ViewModels;

internal partial class ResultPageViewModel : ResultPageViewModelBase
{
    #region Fields

    private readonly IUserSelectionConfiguratorCore _codeReaderCore;
    private readonly IUserSelectionConfiguratorCore _rfidCore;
    private readonly ServiceWrapper _serviceWrapper;
    private readonly IDeviceFactoryService _deviceFactoryService;
    /// <summary>
    /// Most recent calculator; it is replaced on each start and read by cancellation and completion
    /// handling.
    /// </summary>
    private ResultCalculator _calculator;

    #endregion

    /// <summary>
    /// The main core supplies the result page; the RFID and code-reader cores are kept only for
    /// their models, which go to every new calculator.
    /// </summary>
    public ResultPageViewModel(IUserSelectionConfiguratorCore core, IUserSelectionConfiguratorCore rfidCore, IUserSelectionConfiguratorCore codeReaderCore,
        ServiceWrapper serviceWrapper, IDeviceFactoryService deviceFactoryService) : base(core, core.GetPage("ResultPage"), "IdentPlantConfigurator",
            "/Tst.Product;component/IdentConfigurator/Views/Icons/")
    {
        _rfidCore = rfidCore;
        _codeReaderCore = codeReaderCore;
        _serviceWrapper = serviceWrapper;
        _deviceFactoryService = deviceFactoryService;
        
        Core.ModelChanged += OnModelChanged;
        Core.AvailableProjectsChanged += OnAvailableProjectsChanged;
    }

    #region Overrides of DesignableConfiguratorPageViewModel

    public override string IconPath => "pack://application:,,,/Tst.Product;component/IdentConfigurator/Views/Icons/icon_stack1_b24.svg";
  
    public override string Description => "IdentPlantConfigurator.ResultPage.Description";

    protected override void CreateDevices(Project project, string newProjectNameId, ConfiguratorResultBase result)
    {
        // A failed result creates nothing and shows no waiting popup.
        if (!result.Successful)
        {
            return;
        }
        var core = Core;
        // The finally block closes the waiting popup even when building or executing the command
        // throws.
        try
        {
            core.StartWaitingPopup("IdentPlantConfigurator.WaitingPopupTitle", "IdentPlantConfigurator.WaitingPopupText");

            var solution = _serviceWrapper.GlobalSolutionGraph.GetSolution();

            var networkConnections = result.ResultGraph.GetIdentifiableAssociations<LogicalConnection>();
            var connections = result.ResultGraph.GetIdentifiableAssociations<Connection>();
            var command = new AddConnectedSubGraphsCommand();
            foreach (var root in result.SubGraphRoots)
            {
                // Network roots are attached to the solution, and every other root is attached to
                // the target project.
                var parent = root is Network ? solution : project;
                var subGraph = result.ResultGraph.CreateSubGraph(root);
                command.SubGraphMetaInfos.Add(new SubGraphMetaInfo {SubGraph = subGraph, Target = parent});
            }

            // Associations already found in one of the created subgraphs are left out, so only the
            // others are handed to the command as separate connections.
            var remainingConnection = networkConnections.OfType<IdentifiableAssociation>()
                .Concat(connections)
                .Where(a => !Exists(command.SubGraphMetaInfos, a));
            command.Connections.AddRange(remainingConnection);
            command.DoNotAdjustProjectName = true;
            command.NewProjectNameId = newProjectNameId;
            // When a new project name id is given, the command's new-project parent is the project
            // that contains the core's current device.
            if (newProjectNameId != null)
            {
                var device = Core.GetCurrentDevice();
                var projectOfDevice = _serviceWrapper.GlobalSolutionGraph.GetProject(device);
                command.NewProjectParent = projectOfDevice;
            }

            command.Execute(null);
        }
        finally
        {
            core.StopWaitingPopup();
        }
    }

    private static bool Exists(IList<SubGraphMetaInfo> subGraphMetaInfos, IIdentifiable<string> identifiable)
    {
        // True when any subgraph contains the identifiable; an empty list gives false.
        return subGraphMetaInfos.Select(s => s.SubGraph).Any(g => g.ExistsIdentifiable(identifiable));
    }

    protected override string GetDefaultProjectName(Project parent, string defaultProjectNameId)
    {
        var defaultProjectName = Core.TextAppComponent.GetText(defaultProjectNameId);
        var names = _serviceWrapper.GlobalSolutionGraph.GetIdentifiables<Project>().Select(item => item.Name);
        // The localized default name is made unique against the names of all projects in the
        // solution graph, using the "{0}_{1}" pattern.
        return NameHelper.CreateUniqueName(defaultProjectName, "{0}_{1}", names, true);
    }

    #endregion

    private void OnAvailableProjectsChanged()
    {
        // The previous selection is captured before ProjectRoots is replaced, so it can be found
        // again by its Project in the rebuilt tree.
        var selected = SelectedProject;

        var newProjectRoot = GetRootProjectViewModel(_serviceWrapper.GlobalSolutionGraph);
        ProjectRoots = new ObservableCollection<ProjectViewModel> {newProjectRoot};
        var newProjects = new ObservableCollection<ProjectViewModel>(newProjectRoot.GetAsFlatList());
        
        // Without a previous selection the solution's default project is chosen. In both branches
        // a missing match falls back to the single new root.
        if (selected == null)
        {
            var defaultProject = _serviceWrapper.GlobalSolutionGraph.GetDefaultProject();
            var newDefault = newProjects.FirstOrDefault(p => p.Project == defaultProject);
             SelectedProject = newDefault ?? ProjectRoots.FirstOrDefault();
        }
        else
        {
            var newSelected = newProjects.FirstOrDefault(p => p.Project == selected.Project);
            SelectedProject = newSelected ?? ProjectRoots.FirstOrDefault();
        }

        RaisePropertyChanged(nameof(ProjectRoots));
        RaisePropertyChanged(nameof(SelectedProject));
    }

    #region Overrides of ResultPageViewModelBase

    protected override void OnCreateDevicesExecute()
    {
        // SelectedProject must be non-null here because its Project is dereferenced; the name is
        // regenerated just before the base class creates devices.
        NewProjectName = GetDefaultProjectName(SelectedProject.Project, "IdentPlantConfigurator.RootProjectNameId1");
        base.OnCreateDevicesExecute();
    }

    public override void Refresh()
    {
        base.Refresh();
        // ModelChanged is detached while project data is rebuilt and re-added afterwards, so
        // changes made by this refresh do not reach the handler, and removing before adding keeps
        // a single subscription.
        Core.ModelChanged -= OnModelChanged;
        OnAvailableProjectsChanged();
        NewProjectName = GetDefaultProjectName(SelectedProject.Project, "IdentPlantConfigurator.RootProjectNameId1");
        Core.ModelChanged += OnModelChanged;
    }

    public override void Reset()
    {
        // After Reset, only Refresh re-adds ModelChanged; AvailableProjectsChanged is not
        // resubscribed in this class.
        Core.ModelChanged -= OnModelChanged;
        Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;
        CancelCalculation();
        ResetPreviewArticles();
        base.Reset();
    }

    protected override void StartCalculation()
    {
        // Each start creates a fresh calculator that runs in the background and reports through
        // Completed.
        CalculationFinished = false;
        _calculator = new ResultCalculator(_serviceWrapper, Core.Model, _rfidCore.Model, _codeReaderCore.Model, _serviceWrapper.AccessoryTypeService, _deviceFactoryService);
        // Subscribing before Start means a completion raised during Start still reaches the
        // handler.
        _calculator.Completed += OnCalculationCompleted;
        _calculator.Start();
    }

    protected override void CancelCalculation()
    {
        if (_calculator == null)
        {
            return;
        }

        // Unsubscribing first means a late Completed event from the cancelled calculator is not
        // applied as the result.
        _calculator.Completed -= OnCalculationCompleted;
        _calculator.Cancel();
    }

    private void OnCalculationCompleted(object sender, ResultCalculatedEventArgsBase e)
    {
        // The handler detaches from the calculator currently held before storing the result and
        // refreshing the page.
        if (_calculator != null)
        {
            _calculator.Completed -= OnCalculationCompleted;
        }

        Result = e.Result;
        RefreshAfterCalculation();
    }

    #endregion

    public ResultCalculator StartAndGetCalculationResult()
    {
        CalculationFinished = false;
        // The previous calculator is cancelled before a new one is created, and CalculationFinished
        // is set to true once the calculation has run.
        CancelCalculation();
        _calculator = new ResultCalculator(_serviceWrapper, Core.Model, _rfidCore.Model, _codeReaderCore.Model, _serviceWrapper.AccessoryTypeService, _deviceFactoryService);

        try
        {
            // CreateAllDevices runs on the caller's thread. Any exception is logged and becomes a
            // CalculationError message on the calculator, so the caller still receives the
            // calculator.
            _calculator.CreateAllDevices();
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
            _calculator.ErrorMessages.Add("IdentPlantConfigurator.CalculationError");
        }

        CalculationFinished = true;

        return _calculator;
    }
}
