/*
 * Keeps a tree of five fixed roots (the control unit node plus four assignment category nodes) in
 * step with an assignment controller and sends the user's tree actions back to it. Initialize
 * subscribes to the controller's events and then initializes the controller, and Deinitialize
 * undoes both. On each assignment change the category children are rebuilt from the controller's
 * drive object lists, the selection is restored, and the command states and the axis count are
 * refreshed. Check, assign-all, unassign-all, reassign and change-type actions call the
 * controller, and group nodes are flattened into the ids of their leaf nodes first. While the
 * controller reports busy, the tree is hidden.
 */
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.CE.UI.Frontend.Controls;
using Desktop.CE.UI.Frontend.Enums;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes.Factories;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Desktop.Common.UI.Extensions;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices.Assignment;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public sealed class AssignmentViewModel : NavigatableViewModelBase
    {
        #region fields

        private readonly IAssignmentController _controller;

        private readonly TreeNodeFactory _treeNodeFactory;

        /// <summary>
        /// Holds the node last passed to OnSelectItem, or null before any selection. After a
        /// rebuild it is used only for its Id, because the node objects themselves are replaced.
        /// </summary>
        private NodeViewModel _selectedNode;

        /// <summary>
        /// Fixed root that shows the control unit name, and the node selected whenever the previous
        /// selection cannot be found after a rebuild.
        /// </summary>
        private readonly NodeViewModel _controlUnitNode;

        /// <summary>
        /// The category nodes are created once, and only their Children lists are replaced on each
        /// assignment change. The Assigned node carries the unassign-all command and the
        /// NotAssigned node carries the assign-all command.
        /// </summary>
        private readonly GroupNodeViewModel _assignedCategoryNode;

        private readonly GroupNodeViewModel _notAssignedCategoryNode;

        private readonly GroupNodeViewModel _assignedToOtherCuCategoryNode;

        private readonly GroupNodeViewModel _nonAssignableCategoryNode;

        private ObservableCollection<ChangeControlUnitModel> _changeableControlUnitTypes;

        private bool _changeableControlUnitTypesIsEnabled;

        private readonly BindingList<NodeViewModel> _assignmentTreeNodes;

        private bool _isBusy;

        private bool _isReassignmentEnabled;
        #endregion fields

        #region commands 
        /// <summary>
        /// These commands are handed to the nodes the factory creates, so the tree items invoke
        /// them rather than the view binding them directly.
        /// </summary>
        private DelegateCommand<NodeViewModel> SelectItemCommand { get; }

        private DelegateCommand? AssignAllCommand { get; }

        private DelegateCommand? UnassignAllCommand { get; }

        private DelegateCommand<NodeViewModel> CheckItemCommand { get; }

        /// <summary>
        /// Declared nullable, but the constructor always assigns it.
        /// </summary>
        private DelegateCommand<ReassignParameters>? ReAssignItemCommand { get; }

        private DelegateCommand<int?>? ChangeCuTypeCommand { get; }
        #endregion commands

        #region properties
        public ObservableCollection<ChangeControlUnitModel> ChangeableControlUnitTypes
        {
            get => _changeableControlUnitTypes;
            private set => SetProperty(ref _changeableControlUnitTypes, value);
        }

        public bool ChangeableControlUnitTypesIsEnabled
        {
            get => _changeableControlUnitTypesIsEnabled;
            set => SetProperty(ref _changeableControlUnitTypesIsEnabled, value);
        }

        public BindingList<NodeViewModel> AssignmentTreeNodes
        {
            get => _assignmentTreeNodes;
            private init => SetProperty(ref _assignmentTreeNodes, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            private set
            {
                // SetProperty returns true only when the value actually changed. IsTreeVisible is
                // derived from IsBusy, so it needs its own notification.
                if (SetProperty(ref _isBusy, value))
                {
                    OnPropertyChanged(nameof(IsTreeVisible));
                }
            }
        }

        public bool IsReassignmentEnabled
        {
            get => _isReassignmentEnabled;
            set => SetProperty(ref _isReassignmentEnabled, value);
        }

        public bool IsTreeVisible => IsBusy is false;

        /// <summary>
        /// Receives a delegate, so reassignment targets are read from the controller each time the
        /// provider asks, not captured once here.
        /// </summary>
        public ReassignTargetProvider ReassignTargetProvider { get; }

        #endregion properties

        #region Events
        /// <summary>
        /// The argument is the number of assigned drive objects that are
        /// ControlUnitAxisAssignmentInfo.
        /// </summary>
        public event EventHandler<int>? AssignedAxisCountChanged;

        public event EventHandler<NodeViewModel>? SelectedNodeChanged;
        #endregion Events

        #region constructor
        public AssignmentViewModel(IAssignmentController controller, IControlUnitAdapter controlUnitAdapter, ISizerGlobalization globalization, ISizerNavigator sizerNavigator) 
            : base(controlUnitAdapter, sizerNavigator, SizerModule.ControlUnitDimensioning)
        {
            _controller = controller;
            _treeNodeFactory = new TreeNodeFactory(globalization);

            SelectItemCommand = new DelegateCommand<NodeViewModel>(OnSelectItem);
            CheckItemCommand = new DelegateCommand<NodeViewModel>(OnCheckItem);
            ReAssignItemCommand = new DelegateCommand<ReassignParameters>(OnReassignItem, CanReassignItem);
            ChangeCuTypeCommand = new DelegateCommand<int?>(OnChangeCuType);
            AssignAllCommand = new DelegateCommand(OnAssignAll, CanAssignAll);
            UnassignAllCommand = new DelegateCommand(OnUnassignAll, CanUnassignAll);

            _selectedNode = null;

            // Starts with an empty name, which stays until the controller raises
            // ControlUnitNameChanged.
            _controlUnitNode = TreeNodeFactory.CreateControlUnitNode(string.Empty, SelectItemCommand, ChangeCuTypeCommand);
            _assignedCategoryNode = _treeNodeFactory.CreateAssignmentCategoryNode(AssignmentCategory.Assigned, UnassignAllCommand);
            _notAssignedCategoryNode = _treeNodeFactory.CreateAssignmentCategoryNode(AssignmentCategory.NotAssigned, AssignAllCommand);
            _assignedToOtherCuCategoryNode = _treeNodeFactory.CreateAssignmentCategoryNode(AssignmentCategory.AssignedToOtherCu);
            _nonAssignableCategoryNode = _treeNodeFactory.CreateAssignmentCategoryNode(AssignmentCategory.NonAssignable);

            ChangeableControlUnitTypes = [];
            ChangeableControlUnitTypesIsEnabled = false;

            ReassignTargetProvider = new ReassignTargetProvider(() => _controller.GetReassignmentTargets());

            // The order of this list is the display order of the roots. It is never changed
            // afterwards; only the children of the roots change.
            AssignmentTreeNodes = new BindingList<NodeViewModel>
            {
                _controlUnitNode,
                _assignedCategoryNode,
                _notAssignedCategoryNode,
                _assignedToOtherCuCategoryNode,
                _nonAssignableCategoryNode
            };
        }
        #endregion constructor

        #region overrides
        public override void Initialize()
        {
            // Handlers are attached before the controller is initialized, so any events the
            // controller raises during its Initialize are already handled here.
            _controller.AssignmentChanged += OnAssignmentChanged;
            _controller.ControlUnitNameChanged += OnControlUnitNameChanged;
            _controller.ChangeableControlUnitTypesChanged += OnChangeableControlUnitTypesChanged;
            _controller.ServiceBusyChanged += OnServiceBusyChanged;
            _controller.Initialize();
        }

        public override void Deinitialize()
        {
            _controller.AssignmentChanged -= OnAssignmentChanged;
            _controller.ControlUnitNameChanged -= OnControlUnitNameChanged;
            _controller.ChangeableControlUnitTypesChanged -= OnChangeableControlUnitTypesChanged;
            _controller.ServiceBusyChanged -= OnServiceBusyChanged;
            _controller.Deinitialize();
        }
        #endregion overrides

        #region Controller events handler
        private void OnServiceBusyChanged(object? sender, bool isServiceBusy)
        {
            IsBusy = isServiceBusy;
        }

        private void OnAssignmentChanged(object? sender, EventArgs eventArgs)
        {
            // The tree is rebuilt first because CanAssignAll and CanUnassignAll read the new
            // category children when the commands re-query.
            UpdateAssignmentTree();

            IsReassignmentEnabled = _controller.IsReassignmentEnabled;
            ReAssignItemCommand.RaiseCanExecuteChanged();
            AssignAllCommand?.RaiseCanExecuteChanged();
            UnassignAllCommand?.RaiseCanExecuteChanged();

            // For example, three axis infos and two other drive objects give a count of 3.
            AssignedAxisCountChanged?.Invoke(this, _controller.AssignedDriveObjects.Count(x => x is ControlUnitAxisAssignmentInfo));
        }

        private void UpdateAssignmentTree()
        {
            // Notifications are suppressed while the four child lists are replaced and selection
            // flags change, then one ResetBindings at the end refreshes the view once.
            AssignmentTreeNodes.RaiseListChangedEvents = false;

            if (_selectedNode is not null)
            {
                // The old node object is deselected before it is dropped, so it does not stay
                // marked as selected.
                _selectedNode.IsSelected = false;
            }

            _assignedCategoryNode.Children = _treeNodeFactory.CreateDriveObjectGroupNodes(AssignmentCategory.Assigned, _controller.AssignedDriveObjects, SelectItemCommand, CheckItemCommand, ReAssignItemCommand).ToList();
            _notAssignedCategoryNode.Children = _treeNodeFactory.CreateDriveObjectGroupNodes(AssignmentCategory.NotAssigned, _controller.AssignableDriveObjects, SelectItemCommand, CheckItemCommand, ReAssignItemCommand).ToList();
            _assignedToOtherCuCategoryNode.Children = _treeNodeFactory.CreateDriveObjectGroupNodes(AssignmentCategory.AssignedToOtherCu, _controller.OnOtherControlUnit, SelectItemCommand, CheckItemCommand, ReAssignItemCommand).ToList();
            // Non-assignable drive objects are built as flat nodes instead of group nodes.
            _nonAssignableCategoryNode.Children = _treeNodeFactory.CreateDriveObjectNodes(AssignmentCategory.NonAssignable, _controller.NonAssignableDriveObjects,SelectItemCommand, CheckItemCommand, ReAssignItemCommand).ToList();

            // The search matches by Id because the node objects are new, and only the Assigned
            // category is searched. A previous selection in any other category, or none at all,
            // falls back to the control unit node.
            if (!string.IsNullOrEmpty(_selectedNode?.Id) && _assignedCategoryNode.TryFindChild(x => x.Id == _selectedNode.Id, out var node)) 
            {
                node.IsSelected = true;
            }
            else
            {
                //node not found anymore, select control unit
                _controlUnitNode.IsSelected = true;
            }
            
            AssignmentTreeNodes.RaiseListChangedEvents = true;
            AssignmentTreeNodes.ResetBindings();
        }

        private void OnControlUnitNameChanged(object? sender, EventArgs e)
        {
            // For example, a name "CU1" and a database name "X" give "CU1 [X]".
            var cuName = $"{_controller.ControlUnitName} [{_controller.ControlUnitDbName}]";
            _controlUnitNode.Name = cuName;
            _controlUnitNode.TooltipText = cuName;
        }

        private void OnChangeableControlUnitTypesChanged(object? sender, EventArgs e)
        {
            // A new collection is built from the controller's items, so the setter raises a change
            // for the whole list.
            ChangeableControlUnitTypes = [.. _controller.ChangeableControlUnitTypes];
            // The selector is enabled only when at least one target type exists.
            if (ChangeableControlUnitTypes.Count > 0)
            {
                ChangeableControlUnitTypesIsEnabled = true;
            }
            else
            {
                ChangeableControlUnitTypesIsEnabled = false;
            }
        }
        #endregion Controller events handler

        #region TreeNode events handler
        private void OnSelectItem(NodeViewModel node)
        {
            // Reference comparison: the event fires only when a different node object is selected.
            if (_selectedNode != node)
            {
                _selectedNode = node;
                SelectedNodeChanged?.Invoke(this, node);
            }
        }

        private void OnCheckItem(NodeViewModel node)
        {
            // The node's current IsChecked is the target state: checked assigns and unchecked
            // unassigns.
            ChangeAssignment(node, node.IsChecked);
        }

        private void ChangeAssignment(NodeViewModel node, bool assign)
        {
            // A leaf node gives its own Id, and a group gives the ids of all leaves beneath it.
            IEnumerable<string> relevantNodeIds = GetRelevantNodeIds(node);
            if (assign)
            {
                _controller.Assign(relevantNodeIds);
            }
            else
            {
                _controller.UnAssign(relevantNodeIds);
            }
        }
        #endregion TreeNode events handler

        #region Commands
        private void OnAssignAll()
        {
            ChangeAssignment(_notAssignedCategoryNode, true);
        }

        private bool CanAssignAll()
        {
            // Enabled only while the NotAssigned category has at least one leaf id. An empty
            // category, or one with only empty groups, yields none.
            return GetRelevantNodeIds(_notAssignedCategoryNode).Any();
        }

        private bool CanUnassignAll()
        {
            return GetRelevantNodeIds(_assignedCategoryNode).Any();
        }

        private void OnUnassignAll()
        {
            ChangeAssignment(_assignedCategoryNode, false);
        }
        #endregion Commands

        /// <summary>
        /// Recursive and lazy: a group yields its children's ids with Distinct applied at each
        /// group level, so the top-level result holds no duplicates. For example, children A and a
        /// group {A, B} give A, A, B, which reduces to A, B. A null node yields nothing. Because of
        /// deferred execution, the controller receives a sequence that is evaluated when it
        /// enumerates it.
        /// </summary>
        private IEnumerable<string> GetRelevantNodeIds(NodeViewModel? node)
        {
            if (node is null) yield break;
            if (node is GroupNodeViewModel groupNode)
            {
                var matchingNodesIds = groupNode.Children.SelectMany(GetRelevantNodeIds).Distinct();
                foreach (var node2 in matchingNodesIds) 
                    yield return node2;
            }
            else
            {
                yield return node.Id;
            }
        }

        private void OnReassignItem(ReassignParameters obj) 
        {
            // A null parameter is ignored.
            if (obj is not null)
            {
                _controller.ReassignItems(obj.ItemIds, obj.DisableThis, obj.TargetCuId);
            }
        }

        private bool CanReassignItem(ReassignParameters obj)
        {
            // False when the parameter is null or when DisableThis equals TargetCuId, and the
            // command re-queries this after each assignment change.
            return obj is not null && obj.DisableThis != obj.TargetCuId;
        }

        private void OnChangeCuType(int? targetControlUnitId)
        {
            // A null id is ignored, so no type change is requested.
            if (targetControlUnitId is not null)
            {
                _controller.ChangeControlUnitType(targetControlUnitId.Value);
            }
        }
    }
}
