/*
 * Moves one navigation item in the project tree, either Before or After a target item among the
 * target's children or Inside the target project, as a business command run under a "Move"
 * transaction context. CanExecuteInternal turns the move down when it finds missing projects,
 * drops onto self, command or article-container items, or permission and handler vetoes for
 * devices and extensible groups. It also turns it down when a breadth-first search over the target
 * project's incoming nodes reaches the source. ExecuteInternal updates both sort lists, re-parents
 * the item's edges and its Sizer-connected nodes, then notifies the target item's tree modifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Collections;
using Cyravex.DragAndDrop;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Transaction;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public sealed class MoveCommand : BusinessCommand
    {
        /// <summary>
        /// Copied into a list in the constructor, so later changes to the caller's sequence do not
        /// alter the order this command writes.
        /// </summary>
        private readonly IEnumerable<string> _currentChildrenOfTarget;
        private readonly MoveLocation _moveLocation;
        private readonly ISolutionGraph _sourceGraph;
        /// <summary>
        /// Sort-list id of the source, computed once with ProjectTreeSortService.GetId and used for
        /// removal from the source list and insertion into the target list.
        /// </summary>
        private readonly string _sourceId;
        private readonly IProjectNavigationObject _sourceItem;
        /// <summary>
        /// Container of the source item when the command was built; a null container makes
        /// CanExecuteInternal return false.
        /// </summary>
        private readonly Project _sourceProject;
        private readonly ISolutionGraph _targetGraph;
        private readonly IProjectNavigationObject _targetItem;
        private readonly Project _targetProject;
        private IProjectTreeItemConverter _projectTreeItemConverter;
        /// <summary>
        /// Resolved from the service locator on first use, then cached.
        /// </summary>
        private IProjectTreeItemConverter ProjectTreeItemConverter => _projectTreeItemConverter ?? (_projectTreeItemConverter = ServiceLocator.GetInstance<IProjectTreeItemConverter>());

        /// <summary>
        /// All state is captured here, so the command acts on a snapshot; sourceItem.Container is
        /// read at once, so a null sourceItem throws.
        /// </summary>
        public MoveCommand(ISolutionGraph targetGraph, IProjectNavigationObject sourceItem, Project targetProject, IProjectNavigationObject targetItem, MoveLocation moveLocation, IEnumerable<string> currentChildrenOfTarget, ISolutionGraph sourceGraph)
        {
            _targetGraph = targetGraph;
            _sourceItem = sourceItem;
            _sourceGraph = sourceGraph;
            _sourceId = ProjectTreeSortService.GetId(sourceItem);
            _sourceProject = _sourceItem.Container;
            _targetItem = targetItem;
            _moveLocation = moveLocation;
            _currentChildrenOfTarget = currentChildrenOfTarget.ToList();
            _targetProject = targetProject;
        }

        /// <summary>
        /// Also names the TransactionContext created in CommandResult.
        /// </summary>
        protected override string CommandActionContext => "Move";

        protected override void ActionAfterTransactionContextAction()
        {
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            if (_sourceProject == null)
            {
                return false;
            }

            // Interface-typed operands, so this compares references: dropping an item onto itself
            // is refused.
            if (_sourceItem == _targetItem)
            {
                return false;
            }

            // Before, After and Inside all need a target project to hold the item.
            if (null == _targetProject)
            {
                return false;
            }

                // Command entries and article containers are never movable.
                var sourceItem = _sourceItem;
                if (sourceItem is IProjectNavigationCommand || sourceItem is IProjectNavigationArticleContainer)
                {
                    return false;
                }
            // Converted once; the same tree item is passed to every permission and handler check
            // below.
            var treeItem = ProjectTreeItemConverter.Convert(_sourceItem);
            // A Device or ExtensibleGroup source asks its own permission object. targetGroup is
            // null when the converted target project is not an IProjectTreeGroup.
            if (_sourceItem.Identifiable is Device or ExtensibleGroup)
            {
                var targetGroup = ProjectTreeItemConverter.Convert(_targetProject) as IProjectTreeGroup;
                IIdentifiablePermission permission = _sourceItem.Identifiable is Device device ? GetDevicePermission(device) : GetExtensibleGroupPermission((ExtensibleGroup)_sourceItem.Identifiable);
                // && binds tighter than ||, so each clause pairs one location with its own check;
                // Before and After also pass the tree item, Inside only the group.
                if (_moveLocation == MoveLocation.Before && !permission.CanMoveBefore(targetGroup, treeItem) || _moveLocation == MoveLocation.After && !permission.CanMoveAfter(targetGroup, treeItem) || _moveLocation == MoveLocation.Inside && !permission.CanMoveInside(targetGroup))
                {
                    return false;
                }
            }
            // A target project that is itself an ExtensibleGroup may veto through its tree execute
            // handler.
            if (_targetProject is ExtensibleGroup extensibleGroup)
            {
                var targetHandler = GetExtensibleGroupTreeExecuteHandler(extensibleGroup);
                if (_moveLocation == MoveLocation.Before && !targetHandler.CanMoveBefore(new List<IProjectTreeItem> {treeItem}) || _moveLocation == MoveLocation.After && !targetHandler.CanMoveAfter(new List<IProjectTreeItem> {treeItem}) || _moveLocation == MoveLocation.Inside && !targetHandler.CanMoveInside(new List<IProjectTreeItem> { treeItem }))
                {
                    return false;
                }
            }

            // A target nested under an ExtensibleGroup must also pass that parent's child handler,
            // which is built for the converted target item.
            var parentGroup = SolutionGraph.GetParent<ExtensibleGroup>(_targetProject);
            if (parentGroup != null)
            {
                var myProductExtensionTreeNode = ProjectTreeItemConverter.Convert(_targetItem);
                var targetHandler = GetExtensibleGroupChildTreeExecuteHandler(parentGroup, myProductExtensionTreeNode);
                if (_moveLocation == MoveLocation.Before && !targetHandler.CanMoveBefore(new List<IProjectTreeItem> { treeItem }) || _moveLocation == MoveLocation.After && !targetHandler.CanMoveAfter(new List<IProjectTreeItem> { treeItem }) || _moveLocation == MoveLocation.Inside && !targetHandler.CanMoveInside(new List<IProjectTreeItem> { treeItem }))
                {
                    return false;
                }
            }

            // The move is refused if the source identifiable is among the nodes a breadth-first
            // search finds along incoming edges from the target project in the target graph.
            return !Search<Cyravex.Graph.IGraph, INode, IEdge>.BreathFirst.IncomingNodes(_targetGraph, _targetProject, default(AggregationType), null).Contains(_sourceItem.Identifiable);
        }

        /// <summary>
        /// Parameters are validated by re-running the full CanExecuteInternal rule set.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return CanExecuteInternal(parameter);
        }

        /// <summary>
        /// Each result gets a new TransactionContext named by CommandActionContext.
        /// </summary>
        private CommandResult CommandResult(IEnumerable<object> facts)
        {
            var tc = new TransactionContext(CommandActionContext);
            return new CommandResult
            {
                TransactionContext = tc,
                Facts = facts,
            };
        }

        /// <summary>
        /// Before and After share one path and Inside has its own; any other location changes no
        /// graph or sort list but still notifies the target modifier.
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Both projects are reported as changed. Null entries are filtered out at the end.
            var facts = new HashSet<object> { _sourceProject, _targetProject };
            if (_moveLocation == MoveLocation.Before || _moveLocation == MoveLocation.After)
            {
                MoveBeforeOrAfter();
            }
            if (_moveLocation == MoveLocation.Inside)
            {
                MoveInside();
            }
            // The source is wrapped in the (navigation object, string) tuple form that
            // DefaultTreeModifier.OnMoved filters for.
            _targetItem.Modifier.OnMoved(new[] { new Tuple<IProjectNavigationObject, string>(_sourceItem, "Navigation") }, InsertPositions.Undefined, _targetProject);
            return CommandResult(facts.Where(f => f != null));
        }

        private void MoveBeforeOrAfter()
        {
            RemoveSourceFromSortList();

            var targetParentChildren = _currentChildrenOfTarget.ToList();

            // Dropping the source id first keeps it from appearing twice when it moves within the
            // same parent, and makes the target index refer to the list without it.
            if (targetParentChildren.Contains(_sourceId))
            {
                targetParentChildren.Remove(_sourceId);
            }

            // Example: children [a, s, b, c], source s, target b. Removing s gives [a, b, c] and
            // IndexOf(b) is 1. After adds 1 and yields [a, b, s, c]; Before inserts at 1 and
            // yields [a, s, b, c].
            var targetId = ProjectTreeSortService.GetId(_targetItem);
            var offset = _moveLocation == MoveLocation.Before ? 0 : 1;
            var newIndex = targetParentChildren.IndexOf(targetId) + offset;
            // A missing target id gives IndexOf -1. Before then reaches -1 and the source is
            // appended at the end; After reaches 0 and the source goes first.
            if (newIndex < 0)
            {
                newIndex = targetParentChildren.Count;
            }
            targetParentChildren.Insert(newIndex, _sourceId);
            // The target sort list is written last, after the identifiable has been re-parented.
            MoveIdentifiable();
            ProjectHelper.SetSortList(_targetProject, targetParentChildren, _targetGraph);
        }

        /// <summary>
        /// Follows Sizer connections one step in each direction. Projects the source points to, and
        /// Devices pointing at the source, get their edges from the source project redirected to
        /// the target. Other connection ends stay where they are.
        /// </summary>
        private void MoveConnectedSubGraph()
        {
            foreach (var sizer in SolutionGraph.GetDirectOutgoingConnections(_sourceItem.Identifiable, connection => connection.ConnectionType == "Sizer"))
            {
                if (sizer.Target is Project project)
                {
                    MoveIdentifiableToNewParent(project);
                }
            }
            foreach (var sizer in SolutionGraph.GetDirectIncomingConnections(_sourceItem.Identifiable, connection => connection.ConnectionType == "Sizer"))
            {
                if (sizer.Source is Device device)
                {
                    MoveIdentifiableToNewParent(device);
                }
            }
        }

        /// <summary>
        /// Within one project a move only reorders, so no edges change. Otherwise the source
        /// project's edges into the item are retargeted in place. If there are none and the source
        /// is a LibraryPseudoProject, a clone of the item's subgraph from the source graph is
        /// inserted under the target instead. Sizer-connected nodes are handled in every
        /// cross-project case.
        /// </summary>
        private void MoveIdentifiable()
        {
            if (_sourceProject == _targetProject) return;
            var edges = _targetGraph.GetIncomingEdges(_sourceItem.Identifiable).Where(e => e.Source as Project == _sourceProject).ToList();
            if (edges.Any())
            {
                foreach (var edge in edges) edge.Source = _targetProject;
            }
            else if (_sourceProject is LibraryPseudoProject)
            {
                var subGraph = (ISolutionGraph)((ICloneable)_sourceGraph.CreateSubGraph(_sourceItem.Identifiable)).Clone();
                // ToList forces the returned sequence to be enumerated; its contents are
                // discarded.
                ServiceLocator.GetInstance<IInsertStrategy>().Insert(new[] { subGraph }, new object[] { _targetProject }).ToList();
            }

            MoveConnectedSubGraph();
        }

        /// <summary>
        /// Only edges whose source is the source project are redirected; parents in other projects
        /// keep theirs.
        /// </summary>
        private void MoveIdentifiableToNewParent(Identifiable identifiable)
        {
            foreach (var edge in SolutionGraph.GetIncomingEdges(identifiable).Where(e => e.Source as Project == _sourceProject))
            {
                edge.Source = _targetProject;
            }
        }

        /// <summary>
        /// Same steps as MoveBeforeOrAfter, but the source id always goes last: children [a, s, b]
        /// become [a, b, s].
        /// </summary>
        private void MoveInside()
        {
            RemoveSourceFromSortList();
            var targetParentChildren = _currentChildrenOfTarget.ToList();
            if (targetParentChildren.Contains(_sourceId))
            {
                targetParentChildren.Remove(_sourceId);
            }
            targetParentChildren.Add(_sourceId);
            MoveIdentifiable();
            ProjectHelper.SetSortList(_targetProject, targetParentChildren, _targetGraph);
        }

        private void RemoveSourceFromSortList()
        {
            // An automatically sorted source project keeps its sort list untouched.
            if (ProjectTreeSortService.IsAutomaticallySorted(_sourceProject))
            {
                return;
            }
            // Every occurrence of the source id is filtered out; the rest keep their order.
            var sortList = _sourceProject.GetSortList().Where(id => id != _sourceId);
            ProjectHelper.SetSortList(_sourceProject, sortList, _targetGraph);
        }
    }
}
