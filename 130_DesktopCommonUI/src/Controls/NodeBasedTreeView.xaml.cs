/*
 * A TreeView of node view models that can join a named group with other instances, so that only
 * one member of the group shows a selection at a time. It can also give a child its selection back
 * when its collapsed parent is opened again. A static map links group names to the live instances,
 * and GroupName changes, Loaded and Unloaded keep that membership current. Each selection change
 * clears the selection in the other members. When a collapse moves selection from a child onto its
 * parent, the child is pushed on a stack and selected again once an expanded item contains it.
 */
using Desktop.Common.UI.DataTypes.TreeNodes;
using Desktop.Common.UI.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls
{
    public partial class NodeBasedTreeView : TreeView
    {
        /// <summary>
        /// Shared by every instance; a name's entry is removed once its last member leaves, so a
        /// listed group is never empty.
        /// </summary>
        private static readonly Dictionary<string, List<NodeBasedTreeView>> _groups = new Dictionary<string, List<NodeBasedTreeView>>();

        /// <summary>
        /// Children that lost their selection to a collapsing ancestor, with the innermost at the
        /// bottom. E.g. with C inside B inside A: collapsing B pushes C, then collapsing A pushes
        /// B; expanding A reselects B, and expanding B then reselects C.
        /// </summary>
        private readonly Stack<NodeViewModel> _selectedChildStack;

        /// <summary>
        /// True only while a stacked child is being reselected, so the selection change this causes
        /// neither clears the stack nor pushes onto it.
        /// </summary>
        private bool _childSelectionRestoreInProgress;

        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register(
            nameof(GroupName),
            typeof(string),
            typeof(NodeBasedTreeView),
            new PropertyMetadata(null, OnGroupNameChanged));

        [Localizability(LocalizationCategory.NeverLocalize)]
        public string GroupName
        {
            get => (string)GetValue(GroupNameProperty);
            set => SetValue(GroupNameProperty, value);
        }

        public static readonly DependencyProperty RestoreChildSelectionOnExpandProperty = DependencyProperty.Register(
            nameof(RestoreChildSelectionOnExpand),
            typeof(bool),
            typeof(NodeBasedTreeView),
            new PropertyMetadata(true));

        public bool RestoreChildSelectionOnExpand
        {
            get => (bool)GetValue(RestoreChildSelectionOnExpandProperty);
            set => SetValue(RestoreChildSelectionOnExpandProperty, value);
        }

        public NodeBasedTreeView()
        {
            InitializeComponent();
            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
            _selectedChildStack = new Stack<NodeViewModel>();
        }

        /// <summary>
        /// A null or empty name takes the view out of its group; any other name appends the view to
        /// that name's list.
        /// </summary>
        private static void OnGroupNameChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            if (depObj is not NodeBasedTreeView treeView)
            {
                return;
            }

            var groupname = (string)depObj.GetValue(GroupNameProperty);
            if (string.IsNullOrEmpty(groupname))
            {
                RemoveTreeViewFromGroup(treeView);
            }
            else
            {
                AddTreeViewToGroup(groupname, treeView);
            }
        }

        private static void AddTreeViewToGroup(string groupName, NodeBasedTreeView treeView)
        {
            if (!_groups.ContainsKey(groupName))
            {
                _groups.Add(groupName, new List<NodeBasedTreeView>());
            }

            _groups[groupName].Add(treeView);
        }

        private static bool TryGetGroupOfTreeView(NodeBasedTreeView treeView, out KeyValuePair<string, List<NodeBasedTreeView>> group)
        {
            // The default pair has a null key, which is how a view listed in no group is detected.
            group = _groups.FirstOrDefault(x => x.Value.Contains(treeView));
            return group.Key != null;
        }

        private static void RemoveTreeViewFromGroup(NodeBasedTreeView treeView)
        {
            if (!TryGetGroupOfTreeView(treeView, out KeyValuePair<string, List<NodeBasedTreeView>> group))
            {
                return;
            }

            group.Value.Remove(treeView);
            if (!group.Value.Any())
            {
                _groups.Remove(group.Key);
            }
        }

        #region EventHandler

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Removing first keeps a single subscription, because OnUnloaded unsubscribes itself
            // and Loaded can fire again after a reload.
            Unloaded -= OnUnloaded;
            Unloaded += OnUnloaded;
            // Rejoins the group that was left on unload; the membership check keeps the view from
            // being listed twice.
            if (!string.IsNullOrEmpty(GroupName) && !TryGetGroupOfTreeView(this, out _))
            {
                AddTreeViewToGroup(GroupName, this);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            RemoveTreeViewFromGroup(this);
            Unloaded -= OnUnloaded;
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);

            // With nothing newly selected there is no child to record and no reason to clear the
            // other members.
            if (e.NewValue == null)
            {
                return;
            }

            // Skipped during a restore, so the reselected child leaves the remaining stack entries
            // for later expansions.
            if (RestoreChildSelectionOnExpand && !_childSelectionRestoreInProgress)
            {
                ManageSelectedChildStack(e.OldValue, e.NewValue);
            }

            UnselectOtherItemsWithinGroup();
        }

        #endregion

        private void UnselectOtherItemsWithinGroup()
        {
            if (!TryGetGroupOfTreeView(this, out KeyValuePair<string, List<NodeBasedTreeView>> group))
            {
                return;
            }

            foreach (var treeView in group.Value)
            {
                if (treeView == this)
                {
                    continue;
                }

                // Only the root items are read here; their descendants are reached through the
                // Children of group nodes.
                var nodes = treeView.ItemContainerGenerator.Items.OfType<NodeViewModel>();
                foreach (var rootNode in nodes)
                {
                    UnselectNodeRecursively(rootNode);
                }
            }
        }

        private void UnselectNodeRecursively(NodeViewModel node)
        {
            node.IsSelected = false;
            if (node is not GroupNodeViewModel group)
            {
                return;
            }

            foreach (var childNode in group.Children)
            {
                UnselectNodeRecursively(childNode);
            }
        }

        private void ManageSelectedChildStack(object oldValue, object newValue)
        {
            // Any selection change other than a collapse that moves selection to the parent drops
            // all saved children, so a later expand can't revive an outdated choice.
            if (HasParentOfSelectedNodeCollapsed(oldValue, newValue))
            {
                _selectedChildStack.Push((NodeViewModel)oldValue);
            }
            else
            {
                _selectedChildStack.Clear();
            }
        }

        private bool HasParentOfSelectedNodeCollapsed(object oldValue, object newValue)
        {
            // True only when the newly selected node is a collapsed group that contains the
            // previously selected node.
            return oldValue is NodeViewModel oldNode
                   && ((newValue is GroupNodeViewModel group && !group.IsExpanded)
                       && group.Contains(oldNode));
        }

        private void OnTreeViewItemExpanded(object sender, RoutedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling further to handlers on
            // ancestor items.
            e.Handled = true;
            if (!RestoreChildSelectionOnExpand || !_selectedChildStack.Any())
            {
                return;
            }

            var expandedItem = (GroupNodeViewModel)((TreeViewItem)sender).DataContext;
            // Only the top entry is tried; expanding an item that doesn't contain it leaves the
            // stack unchanged.
            if (expandedItem.Contains(_selectedChildStack.Peek()))
            {
                _childSelectionRestoreInProgress = true;
                _selectedChildStack.Pop().IsSelected = true;
                _childSelectionRestoreInProgress = false;
            }
        }
    }
}
