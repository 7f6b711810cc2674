/*
 * Drives the popup that copies devices and projects from an imported solution graph into the
 * current one. The constructor builds a selectable ProjectViewModel tree over the imported graph's
 * solution and watches the root's property changes to re-evaluate the import command. On import,
 * AddSubGraphs picks the target project in the current graph and walks the tree, turning each
 * fully selected project or selected device into a standalone solution subgraph. It then runs
 * ImportDevicesCommand on those subgraphs and records per-type device counts as statistics, and
 * the popup closes. Cancel and Close only close the popup, each with its own close state.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Helper;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.States;

namespace Cyravex.SelectionTool.Program.Modules.DeviceImport.ViewModel
{
    public class MasterViewModel : BasePopupViewModel
    {
        #region Fields

        private readonly ISolutionGraph _currentSolutionGraph;
        private readonly ISolutionGraph _importedSolutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IStatisticsService _statisticsService;
        private AddSubGraphsCommand _importDevicesCommand;
        private GraphFactory _graphFactory;
        private ProjectViewModel _solution;
        private SolutionGraphFactory _solutionGraphFactory;
        private Identifiable _target;

        #endregion Fields

        #region Constructors

        public MasterViewModel(ISolutionGraph currentSolutionGraph, ISolutionGraph importedSolutionGraph,
            IStateMachineClientBusiness stateMachineClientBusiness, IStatisticsService statisticsService)
        {
            _currentSolutionGraph = currentSolutionGraph;
            _importedSolutionGraph = importedSolutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _statisticsService = statisticsService;
            ImportCommand = new DelegateCommand(OnImportCommandExecute, OnImportCommandCanExecute);

            DefineProjectsStructure();

            OnButtonCloseCommand = new DelegateCommand(OnButtonCloseCommandExecute);
        }

        #endregion Constructors

        #region Properties

        public const string ApplikationModuleName = "DeviceImportModule";

        public DelegateCommand ImportCommand { get; }

        public DelegateCommand OnButtonCloseCommand { get; }

        /// <summary>
        /// Gets and sets the solution of this ViewModel.
        /// </summary>
        public ProjectViewModel Solution
        {
            get { return _solution; }
            set
            {
                if (Equals(value, _solution))
                {
                    return;
                }
                _solution = value;
                RaisePropertyChanged();
            }
        }

        #endregion Properties

        #region Methods

        #region Public

        public override void Dispose()
        {
            base.Dispose();

            Reset();
        }

        #endregion Public

        #region Protested

        protected override bool OnCancelCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Cancel is always allowed and closes with the Cancled state, which differs from Accepted
        /// used by the Close button and Normal used after an import.
        /// </summary>
        protected override void OnCancelCommandExecute()
        {
            ClosePopup(PopupCloseStates.Cancled, this);
        }

        #endregion Protested

        #region Private

        /// <summary>
        /// ImportDevicesCommand runs even when nothing was collected; statistics are recorded only
        /// if at least one subgraph was added.
        /// </summary>
        private void AddSubGraphs()
        {
            _graphFactory = new GraphFactory();
            _solutionGraphFactory = new SolutionGraphFactory();
            _importDevicesCommand = new ImportDevicesCommand();
            // The target is read once per run, so every subgraph in this run is imported under the
            // same project.
            _target = GetTarget();

            FillSubGraphsRecursive(Solution);

            _importDevicesCommand.Execute(null);

            if (!_importDevicesCommand.SubGraphMetaInfos.Any())
            {
                return;
            }

            // Groups all devices in the imported subgraphs by DeviceTypeId and counts them as
            // strings; for example, devices of types X, X and Y give {X: "2", Y: "1"}.
            var telemetryEvent =
                _importDevicesCommand.SubGraphMetaInfos.Select(info => info.SubGraph)
                    .SelectMany(subGraph => subGraph.GetIdentifiables<Device>())
                    .GroupBy(device => device.DeviceTypeId).ToDictionary(grouping => grouping.Key,
                        grouping => grouping.Count().ToString());
            _statisticsService.RecordAsync(StatisticsEventIds.ImportDevicePopupImport, telemetryEvent);
        }

        private void DefineProjectsStructure()
        {
            var solution = _importedSolutionGraph.GetSolution();
            var solutionViewModel = new ProjectViewModel(_importedSolutionGraph, solution);
            solutionViewModel.Refresh();
            solutionViewModel.IsSelected = true;
            Solution = solutionViewModel;
            // Subscribed after IsSelected is set, so only later changes on the root view model
            // re-query ImportCommand.CanExecute.
            Solution.PropertyChanged += OnSolutionPropertyChanged;
        }

        /// <summary>
        /// A selected device, or a project whose IsFullSelected reports true, is copied whole with
        /// its hierarchy. A project that is selected but not fully selected is descended into, so
        /// only its selected children are copied. Unselected children are skipped together with
        /// their subtrees.
        /// </summary>
        private void FillSubGraphsRecursive(ProjectViewModel parent)
        {
            foreach (var child in parent.Children)
            {
                if (!child.IsSelected)
                {
                    continue;
                }

                if ((child is ProjectViewModel && child.IsFullSelected()) || child is DeviceViewModel)
                {
                    // move graph with all device hierarchies 
                    // to the subgraph if the project or device is selected
                    IGraph subGraph = _solutionGraphFactory.CreateGraph();
                    // Copies the nodes reachable through outgoing edges from the chosen project or
                    // device in the imported graph into the new empty graph.
                    subGraph = _graphFactory.CreateSubGraphFromOutgoingEdges(_importedSolutionGraph, subGraph, child.Item);

                    // remove edges that lead out of the subgraph
                    var edgesToRemove = new List<IEdge>();
                    // Only non-aggregation edges are checked. One whose source or target was not
                    // copied, for example an edge from a copied device to a node elsewhere in the
                    // imported graph, is removed, while aggregation edges stay. Edges are gathered
                    // first so the collection is not changed while it is being enumerated.
                    foreach (var edge in subGraph.Edges.Where(edge => !edge.IsOfAggregation(AggregationType.Aggregation)))
                    {
                        if (!subGraph.Nodes.Contains(edge.Source) ||
                            !subGraph.Nodes.Contains(edge.Target))
                        {
                            edgesToRemove.Add(edge);
                        }
                    }
                    if (edgesToRemove.Any())
                    {
                        subGraph.RemoveEdges(edgesToRemove);
                    }
                    
                    // The trimmed graph is rebuilt as a solution graph from the prototype and
                    // repaired before it is handed to the import command.
                    subGraph = _solutionGraphFactory.CreateGraphFromPrototype(subGraph, false);
                    CloneGraphHelper.RepairGraphAfterClone(subGraph as ISolutionGraph);

                    var substructureMetaInfo = new SubGraphMetaInfo
                    {
                        SubGraph = subGraph as ISolutionGraph,
                        Target = _target
                    };
                    _importDevicesCommand.SubGraphMetaInfos.Add(substructureMetaInfo);
                }
                else
                {
                    FillSubGraphsRecursive(child as ProjectViewModel);
                }
            }
        }

        private Identifiable GetDefaultTarget()
        {
            return _currentSolutionGraph.GetSolution();
        }

        /// <summary>
        /// Uses the first Project among the currently selected objects. If the state is not a
        /// selection state or no project is selected, the target is the current graph's solution.
        /// </summary>
        private Identifiable GetTarget()
        {
            var state = _stateMachineClientBusiness.GetCurrentState() as SelectionState;
            if (state == null)
            {
                return GetDefaultTarget();
            }

            var selectedProject = state.SelectedObjects.FirstOrDefault(obj => obj is Project);
            if (selectedProject != null)
            {
                return selectedProject as Project;
            }

            return GetDefaultTarget();
        }

        private void OnButtonCloseCommandExecute()
        {
            ClosePopup(PopupCloseStates.Accepted, this);
        }

        private bool OnImportCommandCanExecute()
        {
            // Import is possible only while the root solution node is selected.
            return Solution.IsSelected;
        }

        private void OnImportCommandExecute()
        {
            AddSubGraphs();

            ClosePopup(PopupCloseStates.Normal, this);
        }

        private void OnSolutionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ImportCommand.RaiseCanExecuteChanged();
        }

        #endregion Private

        #endregion Methods
    }
}
