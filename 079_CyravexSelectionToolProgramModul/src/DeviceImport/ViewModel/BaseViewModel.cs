/*
 * Forms a tree of view models over items of a solution graph, each node building its children
 * through the abstract GetChildren and keeping a selection flag that rolls up from its children.
 * Refresh rebuilds the tree top down: it unhooks and resets the old children, creates the new
 * ones, subscribes to their property changes and refreshes them, then sets Name, which also
 * rebuilds SortName. Selection flows down through the IsSelected setter and back up through
 * OnChildChanged. SelectItems, IsFullSelected, IsParent and GetAsFlatList each walk the tree
 * recursively.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Windows.Prism;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Cyravex.SelectionTool.Program.Modules.DeviceImport.ViewModel
{
    public abstract class BaseViewModel : ViewModelBase
    {
        private ObservableCollection<BaseViewModel> _children;
        private bool _isSelected;
        private string _name;
        private string _sortName;

        protected BaseViewModel(ISolutionGraph solutionGraph, Identifiable item)
        {
            Children = new ObservableCollection<BaseViewModel>();

            SolutionGraph = solutionGraph;
            Item = item;
        }

        #region Public Properties

        public ObservableCollection<BaseViewModel> Children
        {
            get => _children;
            private set
            {
                if (Equals(value, _children))
                {
                    return;
                }

                _children = value;

                RaisePropertyChanged("Children");
                RaisePropertyChanged("IsSelected");
            }
        }

        public bool IsSelected
        {
            get
            {
                // A node counts as selected when its own flag is set or any child is; a parent
                // with one of two children selected reads true even while its own flag is false.
                return _isSelected || Children.Any(child => child.IsSelected);
            }

            set
            {
                // The value is pushed to every descendant first, and the change event fires only
                // if the combined value actually changed.
                var oldValue = IsSelected;

                foreach (var child in Children)
                {
                    child.IsSelected = value;
                }

                _isSelected = value;

                if (oldValue == IsSelected)
                {
                    return;
                }

                RaisePropertyChanged("IsSelected");
            }
        }

        public Identifiable Item { get; }

        public string Name
        {
            get => _name;

            set
            {
                if (value == _name)
                {
                    return;
                }

                _name = value;
                RaisePropertyChanged("Name");

                RefreshSortName();
            }
        }

        protected ISolutionGraph SolutionGraph { get; }

        public string SortName
        {
            get => _sortName;

            set
            {
                if (value == _sortName)
                {
                    return;
                }

                _sortName = value;
                RaisePropertyChanged("SortName");
            }
        }

        protected virtual int SortPriority => 9;

        #endregion

        #region Public Methods

        /// <summary>
        /// Lazy depth-first walk that yields each node before its descendants, starting with this
        /// one.
        /// </summary>
        public IEnumerable<BaseViewModel> GetAsFlatList()
        {
            yield return this;

            foreach (var item in Children.SelectMany(child => child.GetAsFlatList()))
            {
                yield return item;
            }
        }

        /// <summary>
        /// A leaf needs only to be selected; an inner node also needs every descendant to be fully
        /// selected.
        /// </summary>
        public bool IsFullSelected()
        {
            if (!IsSelected)
            {
                return false;
            }

            return Children.All(child => child.IsFullSelected());
        }

        public bool IsParent(Identifiable item)
        {
            return Children.Any(child => child.Item == item || child.IsParent(item));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fires on any property change of a child, not only selection, and sets the own flag to
        /// whether any child is selected; a directly selected parent therefore turns unselected
        /// once all of its children are cleared.
        /// </summary>
        private void OnChildChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Children.Any(child => child.IsSelected))
            {
                if (_isSelected)
                {
                    return;
                }

                _isSelected = true;
                RaisePropertyChanged("IsSelected");
            }
            else
            {
                if (!_isSelected)
                {
                    return;
                }

                _isSelected = false;
                RaisePropertyChanged("IsSelected");
            }
        }

        #endregion

        #region ViewModelBase Members

        public override void Refresh()
        {
            // Reset comes first so the old children stop calling OnChildChanged before the
            // collection is replaced.
            Reset();

            Children = new ObservableCollection<BaseViewModel>(GetChildren());

            foreach (var child in Children)
            {
                child.PropertyChanged += OnChildChanged;
                child.Refresh();
            }

            Name = Item.Name;
        }

        private void RefreshSortName()
        {
            // With the default priority 9 and Name "Pump" this gives "9#####Pump", so ordering by
            // this string compares the priority before the name.
            SortName = SortPriority + "#####" + Name;
        }

        public override void Reset()
        {
            foreach (var child in Children)
            {
                child.PropertyChanged -= OnChildChanged;
                child.Reset();
            }

            base.Reset();
        }

        #endregion

        #region Abstract Methods

        protected abstract IEnumerable<BaseViewModel> GetChildren();

        #endregion

        public void SelectItems(IEnumerable<Identifiable> items)
        {
            // Materialised once so each recursive call reuses the list instead of enumerating the
            // input again.
            var itemsList = items.ToList();

            if (itemsList.Contains(Item))
            {
                // Selecting a matched node also selects all its descendants through the setter;
                // the walk still continues into them.
                IsSelected = true;
            }

            foreach (var child in Children)
            {
                child.SelectItems(itemsList);
            }
        }
    }
}
