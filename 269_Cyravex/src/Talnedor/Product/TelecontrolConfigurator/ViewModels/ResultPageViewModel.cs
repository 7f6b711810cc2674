/*
 * Drives the "Result" page. It starts a background ResultCalculator over the core's model, stores
 * the result when the calculator completes, and turns a successful result into project content
 * through a single AddConnectedSubGraphsCommand. It also keeps the project tree and the selected
 * project in step with the solution graph and supplies default project names. Refresh attaches the
 * project-change handler and Reset detaches it and cancels any running calculation. The
 * _calculator field is the state shared by starting, cancelling and completing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels
{
    public class ResultPageViewModel : ResultPageViewModelBase
    {
        private readonly ServiceWrapper _serviceWrapper;
        /// <summary>
        /// Holds the latest calculator. It is replaced on each start and never cleared, so it is
        /// null only before the first start.
        /// </summary>
        private ResultCalculator _calculator;

        public ResultPageViewModel(
            IUserSelectionConfiguratorCore core,
            ServiceWrapper serviceWrapper)
            : base(core, core.GetPage("Result"), "TelecontrolConfigurator", null)
        {
            _serviceWrapper = serviceWrapper;
        }

        protected override void CreateDevices(Project project, string newProjectNameId, ConfiguratorResultBase result)
        {
            // A failed result adds nothing and shows no waiting popup.
            if (!result.Successful)
            {
                return;
            }

            IUserSelectionConfiguratorCore core = Core;

            try
            {
                // The finally block stops this popup even when building or executing the command
                // throws.
                core.StartWaitingPopup("TelecontrolConfigurator.WaitingPopup.Title",
                    "TelecontrolConfigurator.WaitingPopup.Text");

                var globalSolutionGraph = _serviceWrapper.GlobalSolutionGraph;
                var solution = globalSolutionGraph.GetSolution();

                var networks = result.ResultGraph.GetIdentifiableAssociations<LogicalConnection>();
                var connections = result.ResultGraph.GetIdentifiableAssociations<Connection>();

                var command = new AddConnectedSubGraphsCommand();
                foreach (var identifiable in result.SubGraphRoots)
                {
                    // Network roots are placed under the solution itself, and every other root
                    // goes under the project passed in.
                    Project parent = identifiable is Network ? solution : project;

                    var subGraph = result.ResultGraph.CreateSubGraph(identifiable);
                    command.SubGraphMetaInfos.Add(new SubGraphMetaInfo
                    {
                        SubGraph = subGraph,
                        Target = parent
                    });
                }

                // Logical connections and connections become links between the subgraphs. An
                // association already contained in any subgraph is dropped so that it is not added
                // twice.
                var switchInterfaces = networks
                    .OfType<IdentifiableAssociation>()
                    .Concat(connections)
                    .Where(a => !Exists(command.SubGraphMetaInfos, a));

                command.Connections.AddRange(switchInterfaces);

                command.DoNotAdjustProjectName = true;
                command.NewProjectNameId = newProjectNameId;

                // The parent of a new project is set only when one is to be created, and it is the
                // project that holds the core's current device.
                if (newProjectNameId != null)
                {
                    var selectedElement = Core.GetCurrentDevice();
                    var parent = _serviceWrapper.GlobalSolutionGraph.GetProject(selectedElement);
                    command.NewProjectParent = parent;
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
            // Returns true when any subgraph already contains the identifiable, and false for an
            // empty list.
            return subGraphMetaInfos.Select(s => s.SubGraph).Any(g => g.ExistsIdentifiable(identifiable));
        }

        protected override string GetDefaultProjectName(Project parent, string defaultProjectNameId)
        {
            return BusinessCommandHelper.CreateProjectName(Core.TextAppComponent, _serviceWrapper.GlobalSolutionGraph,
                parent, defaultProjectNameId);
        }

        private void OnAvailableProjectsChanged()
        {
            ProjectViewModel selected = SelectedProject;
            // The tree is rebuilt with a single root each time. A previous selection is looked up
            // again by its project in the flattened tree. With no previous selection, the
            // solution's default project is looked up instead. If either lookup fails, the root is
            // selected.
            ProjectViewModel project = GetRootProjectViewModel(_serviceWrapper.GlobalSolutionGraph);
            ProjectRoots = new ObservableCollection<ProjectViewModel> { project };

            var flatList = new ObservableCollection<ProjectViewModel>(project.GetAsFlatList());
            if (selected == null)
            {
                var defaultProject = _serviceWrapper.GlobalSolutionGraph.GetDefaultProject();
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
            // Handlers are removed before they are added, so repeated Refresh calls never
            // subscribe twice. The direct call sets SelectedProject before the default name is
            // built from its project.
            Core.ModelChanged -= OnModelChanged;
            Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;

            OnAvailableProjectsChanged();
            NewProjectName = GetDefaultProjectName(SelectedProject.Project, "TelecontrolConfigurator.RootProjectNameId");
            Core.ModelChanged += OnModelChanged;
            Core.AvailableProjectsChanged += OnAvailableProjectsChanged;
        }

        public override void Reset()
        {
            Core.ModelChanged -= OnModelChanged;
            Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;

            // Cancelling detaches the completion handler first, so a late completion from this
            // calculator does not overwrite Result.
            CancelCalculation();

            ResetPreviewArticles();
            base.Reset();
        }


        protected override void StartCalculation()
        {
            // Each start creates a fresh calculator that runs in the background and reports
            // through Completed.
            CalculationFinished = false;
            _calculator = new ResultCalculator(_serviceWrapper, Core.Model);
            _calculator.Completed += OnCalculationCompleted;
            _calculator.Start();
        }

        protected override void CancelCalculation()
        {
            if (_calculator == null)
            {
                return;
            }

            _calculator.Completed -= OnCalculationCompleted;
            _calculator.Cancel();
        }

        /// <summary>
        /// Detaches from the current calculator before storing the result and refreshing the page,
        /// so one subscription delivers at most one result.
        /// </summary>
        private void OnCalculationCompleted(object sender, ResultCalculatedEventArgsBase e)
        {
            if (_calculator != null)
            {
                _calculator.Completed -= OnCalculationCompleted;
            }

            Result = e.Result;
            RefreshAfterCalculation();
        }

        /// <summary>
        /// This is the synchronous path. It cancels any background run, creates a fresh calculator
        /// and returns CreateAllDevices directly. The Completed event is never subscribed, so
        /// Result is not set here.
        /// </summary>
        public ConfiguratorResultBase StartAndGetCalculationResult()
        {
            CalculationFinished = false;

            CancelCalculation();
            _calculator = new ResultCalculator(_serviceWrapper, Core.Model);

            CalculationFinished = true;

            return _calculator.CreateAllDevices();
        }
    }
}
