/*
 * Base view model for a node of the library tree, wrapping an Identifiable Item and its child
 * nodes. Refresh rebuilds the subtree: it resets and clears the children, fills them from the
 * subclass's GetChildren, refreshes each child, and then copies Item.Name into Name, whose setter
 * asks the subclass for a new SortName. Renaming runs through IsEditing: the rename command
 * switches it on, and switching it off commits the trimmed name through the library service.
 * Selection and ancestor lookup walk the children recursively.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.Library.ViewModels
{
    public abstract class LibraryItemViewModel : ViewModelBase, IDataSender
    {
        /// <summary>
        /// Sort priority digits that subclasses put at the front of SortName.
        /// </summary>
        protected const int DefaultPriority = 9;
        protected const int DevicePriority = 2;
        protected const string SortEnding = "_End";

        private bool _isEditing;
        private bool _isExpanded;
        private bool _isSelected;
        private string _name;
        private string _sortName;

        protected LibraryItemViewModel(ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent,
                                       ILibraryService libraryService, IDialogService dialogService, IKeyboardService keyboardService, Identifiable item)
        {
            SolutionGraph = solutionGraph;
            ProductService = productService;
            LocaleAppComponent = localeAppComponent;
            TextAppComponent = textAppComponent;
            LibraryService = libraryService;
            DialogService = dialogService;
            KeyboardService = keyboardService;
            Item = item;

            // This only enters edit mode; the actual rename happens when IsEditing is set back to
            // false.
            RenameCommand = new DelegateCommand(() => { IsEditing = true; });
            RemoveCommand = new UiCommandWrapper(new LibraryRemoveCommand(dialogService), keyboardService);

            Children = new ObservableCollection<LibraryItemViewModel>();
        }

        public virtual bool CanBeCollapsed => Children.Any();

        public virtual bool CanBeSelected => true;

        public ObservableCollection<LibraryItemViewModel> Children { get; }

        /// <summary>
        /// Drag payload: the wrapped item paired with the "Library" tag.
        /// </summary>
        public object Data => new System.Tuple<Identifiable, string>(Item, "Library");

        protected IDialogService DialogService { get; }
        public virtual bool HasData => true;

        public bool IsEditing
        {
            get => _isEditing;

            set
            {
                if (value.Equals(_isEditing))
                    return;

                _isEditing = value;

                // Leaving edit mode commits the edit. The input is trimmed, and an empty or
                // unchanged name skips the service call. Name is then reloaded from Item.Name, so
                // rejected input is dropped. For example, "  Valve 2 " on an item named "Valve"
                // renames it to "Valve 2".
                if(_isEditing == false)
                {
                    var newName = Name.Trim();

                    if (!string.IsNullOrEmpty(newName) && Item.Name != newName)
                        LibraryService.Rename(Item, newName);

                    Name = Item.Name;

                    // Refreshes SortName and raises a change for it because Name changes made during
                    // editing skip RefreshSortName.
                    RefreshSortName();
                    RaisePropertyChanged(() => SortName);
                }

                RaisePropertyChanged(() => IsEditing);
            }
        }

        public bool IsExpanded
        {
            get => _isExpanded;

            set
            {
                if (value.Equals(_isExpanded))
                    return;

                _isExpanded = value;

                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public virtual bool IsIndented => true;

        public bool IsSelected
        {
            get => _isSelected;

            set
            {
                // Deselecting is always allowed; selecting is refused for nodes whose
                // CanBeSelected is false.
                if (value && !CanBeSelected)
                    return;

                if (value.Equals(_isSelected))
                    return;

                _isSelected = value;

                RaisePropertyChanged(() => IsSelected);
            }
        }

        public Identifiable Item { get; set; }
        protected IKeyboardService KeyboardService { get; }
        protected ILibraryService LibraryService { get; }

        protected ILocaleAppComponent LocaleAppComponent { get; }

        public string Name
        {
            get => _name;

            set
            {
                if (Equals(value, _name))
                    return;

                _name = value;

                RaisePropertyChanged(() => Name);

                // While editing, changes to Name leave SortName as it is until editing ends.
                if (!IsEditing)
                    RefreshSortName();
            }
        }

        public LibraryItemViewModel Parent { get; set; }

        protected IProductService ProductService { get; }
        public DelegateCommand RenameCommand { get; }
        public UiCommandWrapper RemoveCommand { get; }
        protected ISolutionGraph SolutionGraph { get; }

        public string SortName
        {
            get => _sortName;

            set
            {
                if (Equals(value, _sortName))
                    return;

                _sortName = value;

                RaisePropertyChanged(() => SortName);
            }
        }

        protected virtual int SortPriority => DefaultPriority;
        protected ITextAppComponent TextAppComponent { get; }

        public IEnumerable<LibraryItemViewModel> GetParents(Identifiable item)
        {
            // Recurses into the first child whose subtree contains item and then yields this node,
            // so results run from the nearest ancestor up to this node. For example, for R > A > B
            // > X, R.GetParents(X) yields B, A, R.
            var parentsChild = Children.FirstOrDefault(child => child.IsParent(item));

            if(parentsChild != null)
            {
                foreach (var parent in parentsChild.GetParents(item))
                {
                    yield return parent;
                }
            }

            if (IsParent(item))
                yield return this;
        }

        protected abstract IEnumerable<LibraryItemViewModel> GetChildren();

        internal bool IsParent(Identifiable item)
        {
            // True when item is a descendant at any depth, compared with ==. The node's own Item
            // does not count.
            return Children.Any(child => child.Item == item || child.IsParent(item));
        }

        public override void Refresh()
        {
            base.Refresh();

            // Resetting first keeps a repeated Refresh from holding children of the previous
            // build.
            Reset();

            Children.AddRange(GetChildren());

            // Children refresh only after the whole list is added, so a child's RefreshSortName
            // sees the final sibling count.
            foreach (var child in Children)
            {
                child.Refresh();
            }

            // If Item.Name has not changed, the setter returns early and SortName is not
            // recomputed.
            Name = Item.Name;

            RaisePropertyChanged(() => CanBeCollapsed);
        }

        public override void Reset()
        {
            // Each subtree is reset before the list is cleared, rather than just dropped.
            foreach (var child in Children)
                child.Reset();

            Children.Clear();

            base.Reset();
        }

        protected abstract void RefreshSortName();

        public void SelectItems(IEnumerable<Identifiable> items)
        {
            // The list is built once and passed down, so the caller's sequence is enumerated only
            // one time for the whole tree.
            var itemsList = items.ToList();

            // Every node is assigned, so nodes whose item is absent become unselected;
            // CanBeSelected can still block selection.
            IsSelected = itemsList.Contains(Item);

            foreach (var child in Children)
            {
                child.SelectItems(itemsList);
            }
        }

        public void UnselectAll()
        {
            IsSelected = false;

            foreach (var child in Children)
            {
                child.UnselectAll();
            }
        }
    }
}
