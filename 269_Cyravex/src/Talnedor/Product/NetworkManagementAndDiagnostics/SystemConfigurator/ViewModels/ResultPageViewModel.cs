// ResultPageViewModel: the "Result" page of the network management and diagnostics configurator. It runs the
// ResultCalculator in the background and adds the calculated device to the chosen or a new project.
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ResultCalculation;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels
{
    /// <summary>
    /// Refresh hooks the project and model events, and each StartCalculation creates a new
    /// ResultCalculator. OnCalculationCompleted stores the result, and CreateDevices writes it into
    /// the solution. Reset unhooks the events and cancels any running calculation.
    /// </summary>
    public class ResultPageViewModel : ResultPageViewModelBase
    {
        private readonly ServiceWrapper _serviceWrapper;
        /// <summary>
        /// Replaced on every StartCalculation. Its handler is detached on completion and on cancel,
        /// so a calculator cancelled through CancelCalculation no longer sets Result.
        /// </summary>
        private ResultCalculator _calculator;

        public ResultPageViewModel(IUserSelectionConfiguratorCore core, ServiceWrapper serviceWrapper)
            : base(core, core.GetPage("Result"), Constants.TextIdPrefix, null)
        {
            _serviceWrapper = serviceWrapper;
        }

        protected override void CreateDevices(Project project, string newProjectNameId, ConfiguratorResultBase result)
        {
            // A failed result adds nothing and shows no popup.
            if (!result.Successful)
            {
                return;
            }

            // Kept in a local so that finally stops the popup on the same core that started it.
            var core = Core;
            try
            {
                // StopWaitingPopup sits in the finally block, so the popup closes even when
                // building or executing the command throws.
                core.StartWaitingPopup(Constants.WaitingTitleTextId, Constants.WaitingContentTextId);

                // The result graph holds the one configured device; it goes under the chosen project.
                var command = new AddConnectedSubGraphsCommand();
                // Each sub graph root becomes its own sub graph, cut out of the result graph and
                // targeted at the chosen project.
                foreach (var subGraphRoot in result.SubGraphRoots)
                {
                    command.SubGraphMetaInfos.Add(new SubGraphMetaInfo
                    {
                        SubGraph = result.ResultGraph.CreateSubGraph(subGraphRoot),
                        Target = project
                    });
                }

                // The project name is used as given. A non-null newProjectNameId means the device
                // goes into a new project.
                command.DoNotAdjustProjectName = true;
                command.NewProjectNameId = newProjectNameId;
                if (newProjectNameId != null)
                {
                    // The new project's parent is the project that holds the current device in the
                    // global solution graph.
                    command.NewProjectParent = _serviceWrapper.GlobalSolutionGraph.GetProject(Core.GetCurrentDevice());
                }

                command.Execute(null);
            }
            finally
            {
                core.StopWaitingPopup();
            }
        }

        protected override string GetDefaultProjectName(Project parent, string defaultProjectNameId)
        {
            return BusinessCommandHelper.CreateProjectName(Core.TextAppComponent, _serviceWrapper.GlobalSolutionGraph, parent, defaultProjectNameId);
        }

        private void OnAvailableProjectsChanged()
        {
            // Remembered before the tree is rebuilt, since the rebuild creates new
            // ProjectViewModel instances.
            var selected = SelectedProject;
            var rootProject = GetRootProjectViewModel(_serviceWrapper.GlobalSolutionGraph);
            ProjectRoots = new ObservableCollection<ProjectViewModel> { rootProject };

            var flatList = rootProject.GetAsFlatList().ToList();
            var wanted = selected?.Project ?? _serviceWrapper.GlobalSolutionGraph.GetDefaultProject();
            // Reselects by the underlying Project, not by view model instance. It picks the
            // previous choice if still present, else the solution's default project, else the
            // first root.
            SelectedProject = flatList.FirstOrDefault(p => p.Project == wanted) ?? ProjectRoots.FirstOrDefault();

            RaisePropertyChanged("ProjectRoots");
            RaisePropertyChanged("SelectedProject");
        }

        public override void Refresh()
        {
            base.Refresh();
            // Handlers are removed before being added. Repeated Refresh calls therefore never
            // leave a handler attached twice.
            Core.ModelChanged -= OnModelChanged;
            Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;

            OnAvailableProjectsChanged();
            // Uses the project just chosen by OnAvailableProjectsChanged as the parent for the
            // default new-project name.
            NewProjectName = GetDefaultProjectName(SelectedProject.Project, Constants.DefaultProjectNameId);

            Core.ModelChanged += OnModelChanged;
            Core.AvailableProjectsChanged += OnAvailableProjectsChanged;
        }

        public override void Reset()
        {
            Core.ModelChanged -= OnModelChanged;
            Core.AvailableProjectsChanged -= OnAvailableProjectsChanged;
            // The calculation is cancelled before the base reset.
            CancelCalculation();
            base.Reset();
        }

        protected override void StartCalculation()
        {
            // Cleared here and set again by the completion path through RefreshAfterCalculation.
            CalculationFinished = false;
            _calculator = new ResultCalculator(_serviceWrapper, Core.Model);
            _calculator.Completed += OnCalculationCompleted;
            _calculator.Start();
        }

        protected override void CancelCalculation()
        {
            // Nothing has been started yet, so there is nothing to cancel.
            if (_calculator == null)
            {
                return;
            }

            _calculator.Completed -= OnCalculationCompleted;
            _calculator.Cancel();
        }

        private void OnCalculationCompleted(object sender, ResultCalculatedEventArgsBase e)
        {
            // Detaches itself, so each calculator reports completion at most once.
            if (_calculator != null)
            {
                _calculator.Completed -= OnCalculationCompleted;
            }

            Result = e.Result;
            RefreshAfterCalculation();
        }
    }
}
