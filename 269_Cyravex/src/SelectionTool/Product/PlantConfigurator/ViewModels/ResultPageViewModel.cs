/*
 * Result page of the plant configurator. StartCalculation runs a ResultCalculator, and
 * OnCalculationCompleted stores the result and, for a PlantConfiguratorResult, builds an
 * additional overview page. CreateDevices turns a successful result graph into one
 * AddConnectedSubGraphsCommand: network roots go into the solution, all other roots into the
 * chosen project. The page follows the core's ModelChanged and AvailableProjectsChanged events,
 * and Reset detaches both and cancels a running calculation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Services;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class ResultPageViewModel : ResultPageViewModelBase
    {
        private const string WaitingPopupTitle = "PlantConfigurator.WaitingPopupTitle";
        private const string WaitingPopupText = "PlantConfigurator.WaitingPopupText";

        private readonly AsiConfiguratorHost _host;
        private readonly ServiceWrapper _wrapper;
        /// <summary>
        /// The most recent calculator. Its Completed handler is removed on completion or cancel, so
        /// a cancelled run cannot overwrite Result.
        /// </summary>
        private ResultCalculator _calculator;

        public ResultPageViewModel(IUserSelectionConfiguratorCore core, 
                                   UserSelectionConfiguratorComposition compositionModel, 
                                   ServiceWrapper wrapper,
                                   AsiConfiguratorHost host)
            : base(core, compositionModel, "PlantConfigurator", "/Tst.Product;component/PlantConfigurator/Views/Icons/")
        {
            _wrapper = wrapper;
            _host = host;
            // Both subscriptions are made here. Reset removes both, while Refresh only removes and
            // re-adds ModelChanged.
            Core.ModelChanged += OnModelChanged;
            Core.AvailableProjectsChanged += OnAvailableProjectsChanged;
        }

        public AsiConfiguratorHost Host => _host;

        public override string IconPath => "pack://application:,,,/Tst.Product;component/PlantConfigurator/Views/Icons/icon_stack1_b24.svg";

        /// <summary>
        /// Detaches the handler before cancelling, so a late Completed event is ignored. The field
        /// itself is not cleared.
        /// </summary>
        protected override void CancelCalculation()
        {
            if (_calculator == null)
                return;

            _calculator.Completed -= OnCalculationCompleted;
            _calculator.Cancel();
        }

        /// <summary>
        /// An unsuccessful result creates nothing. The waiting popup covers the whole build and is
        /// stopped in the finally block even if the command throws.
        /// </summary>
        protected override void CreateDevices(Project project, string newProjectNameId, ConfiguratorResultBase result)
        {
            if (!result.Successful)
                return;

            const string title = WaitingPopupTitle;
            const string waitingText = WaitingPopupText;

            var core = Core;
            try
            {
                core.StartWaitingPopup(title, waitingText);

                var solution = _wrapper.SolutionGraph.GetSolution();

                var networksToAdd = result.ResultGraph.GetIdentifiableAssociations<LogicalConnection>();
                var filterConnectionsToAdd = result.ResultGraph.GetIdentifiableAssociations<Connection>();

                var addManyDevicesCommand = new AddConnectedSubGraphsCommand();

                foreach (var subGraphRoot in result.SubGraphRoots)
                {
                    var subGraph = result.ResultGraph.CreateSubGraph((Cyravex.Business.SelectionTool.Model.Identifiable) subGraphRoot);
                    // Example: a Network root is added to the solution graph, while a device root
                    // goes into the project argument.
                    var target = (subGraphRoot is Network) ? solution : project;
                    addManyDevicesCommand.SubGraphMetaInfos.Add(new SubGraphMetaInfo
                                                                {
                                                                    SubGraph = subGraph,
                                                                    Target = target
                                                                });
                }
                
                // Network and connection associations are added separately only if no collected
                // sub-graph already contains them. An association that lies inside a root's
                // sub-graph is therefore not added twice.
                addManyDevicesCommand.Connections.AddRange(networksToAdd.OfType<IdentifiableAssociation>().Concat(filterConnectionsToAdd).Where(a => !Exists(addManyDevicesCommand.SubGraphMetaInfos, a)));
                
                addManyDevicesCommand.DoNotAdjustProjectName = true;
                addManyDevicesCommand.NewProjectNameId = newProjectNameId;

                // A null newProjectNameId leaves NewProjectParent unset. Otherwise the new project
                // is placed under the project that holds the core's current device.
                if (newProjectNameId != null)
                {
                    var selectedPlantConfiguration = core.GetCurrentDevice();
                    var parent = _wrapper.SolutionGraph.GetProject(selectedPlantConfiguration);
                    addManyDevicesCommand.NewProjectParent = parent;
                }
                ((Cyravex.Base.Prism.SelectionTool.Commands.BaseCommand)addManyDevicesCommand).Execute(null);

                // Both event ids, with and without IPC, are passed to the base helper, which
                // records the statistics.
                SetStatistics(result, _wrapper.StatisticsService, StatisticsEventIds.AsiPlantConfiguratorSelectedTraversal, StatisticsEventIds.AsiPlantConfiguratorSelectedTraversalWithoutIpc);
            }
            finally
            {
                core.StopWaitingPopup();
            }
        }

        /// <summary>
        /// True when any collected sub-graph contains the identifiable. An empty list gives false.
        /// </summary>
        private static bool Exists(IList<SubGraphMetaInfo> subGraphMetaInfos, IIdentifiable<string> identifiable)
        {
            return subGraphMetaInfos.Select(s => s.SubGraph).Any(g => g.ExistsIdentifiable(identifiable));
        }

        /// <summary>
        /// Rebuilds the tree with a single root and re-selects by Project reference in the
        /// flattened list. Example: if the previously selected project is gone, or nothing was
        /// selected and the default project is not found, the root is selected.
        /// </summary>
        private void OnAvailableProjectsChanged()
        {
            var selected = SelectedProject;
            var rootProject = GetRootProjectViewModel(_wrapper.SolutionGraph);
            ProjectRoots = new ObservableCollection<ProjectViewModel>() { rootProject };
            var list = new ObservableCollection<ProjectViewModel>(rootProject.GetAsFlatList());
            if (selected == null)
            {
                var defaultProject = _wrapper.SolutionGraph.GetDefaultProject();
                SelectedProject = list.FirstOrDefault(p => p.Project == defaultProject) ?? ProjectRoots.FirstOrDefault();
            }
            else
                SelectedProject = list.FirstOrDefault(p => p.Project == selected.Project) ?? ProjectRoots.FirstOrDefault();

            this.RaisePropertyChanged(nameof(ProjectRoots));
            this.RaisePropertyChanged(nameof(SelectedProject));
        }

        /// <summary>
        /// Other result types store Result but leave AdditionalResultPage as it was.
        /// RefreshAfterCalculation runs in either case.
        /// </summary>
        private void OnCalculationCompleted(object sender, ResultCalculatedEventArgs e)
        {
            if (_calculator != null)
                _calculator.Completed -= OnCalculationCompleted;

            Result = e.Result;
            if (Result is PlantConfiguratorResult result)
            {
                AdditionalResultPage = new AdditionalResultPageViewModel(result.OverviewRows);
            }

            RefreshAfterCalculation();
        }

        /// <summary>
        /// Passes the value on to the additional page when one exists, then raises the change
        /// notification itself.
        /// </summary>
        public override bool ShowDescription
        {
            get => base.ShowDescription;
            set
            {
                base.ShowDescription = value;
                if (AdditionalResultPage != null)
                {
                    this.AdditionalResultPage.ShowDescription = base.ShowDescription;
                }

                this.RaisePropertyChanged("ShowDescription");
            }
        }

        /// <summary>
        /// ModelChanged is detached while the project list and default name are rebuilt, then
        /// reattached. SelectedProject is set by OnAvailableProjectsChanged just before
        /// NewProjectName reads it.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            Core.ModelChanged -= OnModelChanged;
            OnAvailableProjectsChanged();
            NewProjectName = GetDefaultProjectName(SelectedProject.Project, "PlantConfigurator.ProjectNameId");
            Core.ModelChanged += OnModelChanged;
        }

        /// <summary>
        /// Handlers are detached and any calculation is cancelled before the base reset, so no
        /// event reaches a page being reset.
        /// </summary>
        public override void Reset()
        {
            Core.ModelChanged -= OnModelChanged;
            Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;
            CancelCalculation();
            ResetPreviewArticles();
            base.Reset();
        }

        /// <summary>
        /// Starts the calculation of the result.
        /// </summary>
        protected override void StartCalculation()
        {
            // Each call creates a new calculator over the core's current model and the shared
            // host, then starts it asynchronously.
            CalculationFinished = false;
            _calculator = new ResultCalculator(_wrapper, Core.Model, _host);
            _calculator.Completed += OnCalculationCompleted;
            _calculator.StartAsync();
        }

        protected override string GetDefaultProjectName(Project parent, string defaultProjectNameId)
        {
            // The name is built from the core's text component and the solution graph under the
            // given parent.
            return BusinessCommandHelper.CreateProjectName(Core.TextAppComponent, _wrapper.SolutionGraph, parent, defaultProjectNameId);
        }
    }
}
