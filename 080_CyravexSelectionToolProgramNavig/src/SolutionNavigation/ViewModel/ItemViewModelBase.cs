// ItemViewModelBase: the base of the solution navigation tree's items (missing from the first commit; written from its
// subclasses ItemViewModel, ProjectViewModel, DeviceViewModel, CommandViewModel and from SolutionNavigationTreeViewModel).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.DragAndDrop;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel
{
    /// <summary>
    /// A node of the navigation tree: children, parent, selection and expansion, its context menu, and drag and drop (it
    /// sends its <see cref="Data"/> and receives the data dropped on it).
    /// </summary>
    public abstract class ItemViewModelBase : ViewModelBase, IDataReceiver, IDataSender
    {
        private bool _isExpanded;
        private bool _isSelected;

        protected ItemViewModelBase(IPopupService popupService, ItemViewModelBase parent, ISolutionGraph graph,
            IChangeTrackingService changeTrackingService)
        {
            PopupService = popupService;
            Parent = parent;
            SolutionGraph = graph;
            ChangeTrackingService = changeTrackingService;
        }

        protected IPopupService PopupService { get; }

        protected ISolutionGraph SolutionGraph { get; }

        protected IChangeTrackingService ChangeTrackingService { get; }

        public ItemViewModelBase Parent { get; }

        public ObservableCollection<ItemViewModelBase> Children { get; } = new ObservableCollection<ItemViewModelBase>();

        public virtual string Name => null;

        public virtual string Id => Name;

        public virtual bool CanBeSelected => true;

        public virtual bool IsConsideredContent => true;

        public virtual bool IsVisible => true;

        public virtual bool HasData => false;

        public virtual object Data => null;

        public virtual bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }

                _isExpanded = value;
                RaisePropertyChanged(nameof(IsExpanded));
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Built anew on each read, so that the entries that depend on the current state (paste, sorting) are current.
        /// </summary>
        public IEnumerable<ContextMenuCommandViewModel> ContextMenuCommands => GetContextMenuCommands().ToList();

        protected abstract IEnumerable<ContextMenuCommandViewModel> GetContextMenuCommands();

        public virtual Identifiable GetIdentifiable() => null;

        /// <summary>
        /// Selects this node and its descendants whose object is among <paramref name="items"/> (or whose module is among
        /// <paramref name="modules"/>); every other node is unselected.
        /// </summary>
        public void SelectItems(IEnumerable<Identifiable> items, IEnumerable<string> modules)
        {
            var itemsList = items.ToList();
            var moduleList = modules.ToList();
            IsSelected = CanBeSelected && ShouldBeSelected(itemsList, moduleList);
            foreach (var child in Children)
            {
                child.SelectItems(itemsList, moduleList);
            }
        }

        protected virtual bool ShouldBeSelected(List<Identifiable> itemsList, List<string> moduleList) => false;

        public void UnselectAll()
        {
            IsSelected = false;
            foreach (var child in Children)
            {
                child.UnselectAll();
            }
        }

        /// <summary>
        /// Tells the commands of this node's context menu and of its children to query CanExecute again.
        /// </summary>
        public virtual void RaiseCommandsCanExecuteChanged()
        {
            foreach (var command in GetContextMenuCommands())
            {
                command.RaiseCanExecuteChanged();
            }

            foreach (var child in Children)
            {
                child.RaiseCommandsCanExecuteChanged();
            }

            RaisePropertyChanged(nameof(ContextMenuCommands));
        }

        /// <summary>
        /// A drop onto <paramref name="target" /> is a candidate when it carries data and none of the dropped tree items is
        /// the target itself or lies above it in the graph (a move into its own subtree).
        /// </summary>
        protected bool IsDropCandidate(ReceiverData data, Identifiable target)
        {
            if (data?.Datas == null || data.Datas.Count == 0 || target == null)
            {
                return false;
            }

            var dropped = data.Datas.OfType<System.Tuple<IProjectNavigationObject, string>>().Select(t => t.Item1.Identifiable).ToList();
            if (dropped.Contains(target))
            {
                return false;
            }

            var above = Search<Cyravex.Graph.IGraph, INode, IEdge>.BreathFirst.IncomingNodes(SolutionGraph, target).ToList();
            return !dropped.Any(above.Contains);
        }

        public virtual bool CanReceiveData(ReceiverData data)
        {
            return this is ItemViewModel item && item.NavigationObject.Modifier.CanMove(data.Datas, data.InsertPosition);
        }

        /// <summary>
        /// Hands the dropped objects to this node's tree modifier: dropped inside a project they go to that project,
        /// before or after a node to the project that holds the node.
        /// </summary>
        public virtual void ReceiveData(ReceiverData data)
        {
            if (this is not ItemViewModel item || !CanReceiveData(data))
            {
                return;
            }

            var target = data.InsertPosition == InsertPositions.Inside || data.InsertPosition == InsertPositions.Undefined
                ? item.NavigationObject.Identifiable as Project ?? item.NavigationObject.Container
                : item.NavigationObject.Container ?? item.NavigationObject.Identifiable as Project;
            item.NavigationObject.Modifier.OnMoved(data.Datas, data.InsertPosition, target);
        }
    }
}
