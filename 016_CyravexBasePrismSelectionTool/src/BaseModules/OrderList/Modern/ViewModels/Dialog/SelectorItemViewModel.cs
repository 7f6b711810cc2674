// SelectorItemViewModel: one node of the order list's selector tree (solution, project, device, article) with a
// three-state selection that spreads to its children and is summed up from them (missing from the first commit;
// written from the EEO selector dialog, like ManufacturerSelectorItemViewModel beside it).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    public class SelectorItemViewModel : ViewModelBase
    {
        private bool? _isSelected = false;

        public SelectorItemViewModel(OrderListSelectorItem item, OrderListModernModel orderListModel)
        {
            Item = item;
            OrderListModel = orderListModel;
            Children = new ObservableCollection<SelectorItemViewModel>(
                (item?.Children ?? Enumerable.Empty<OrderListSelectorItem>())
                .OrderBy(child => child.SortName)
                .Select(child => new SelectorItemViewModel(child, orderListModel)));
            foreach (var child in Children)
            {
                child.PropertyChanged += OnChildChanged;
            }
        }

        public OrderListSelectorItem Item { get; }

        protected OrderListModernModel OrderListModel { get; }

        public ObservableCollection<SelectorItemViewModel> Children { get; }

        public string DisplayName => Item?.Name;

        public bool HasChildren => Children.Count > 0;

        public bool IsExpanded => true;

        /// <summary>
        /// Setting a value selects or clears the whole subtree; null (some children selected) only comes from the children.
        /// </summary>
        public bool? IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;

                _isSelected = value;
                if (value.HasValue)
                {
                    foreach (var child in Children)
                    {
                        child.IsSelected = value;
                    }
                }

                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public IEnumerable<SelectorItemViewModel> GetAsFlatList()
        {
            yield return this;

            foreach (var viewModel in Children.SelectMany(child => child.GetAsFlatList()))
            {
                yield return viewModel;
            }
        }

        /// <summary>
        /// Takes the selection from the model: an article is selected when it is ordered, any other node from its children.
        /// </summary>
        public void UpdateSelectionStatus()
        {
            if (!HasChildren)
            {
                _isSelected = Item != null && Item.IsArticle && Item.IsOrder();
            }
            else
            {
                _isSelected = SummarizeChildren();
            }

            RaisePropertyChanged(nameof(IsSelected));
        }

        public override void Dispose()
        {
            foreach (var child in Children)
            {
                child.PropertyChanged -= OnChildChanged;
                child.Dispose();
            }

            base.Dispose();
        }

        private bool? SummarizeChildren()
        {
            if (Children.All(child => child.IsSelected == true)) return true;
            if (Children.All(child => child.IsSelected == false)) return false;
            return null;
        }

        private void OnChildChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IsSelected)) return;

            var summary = SummarizeChildren();
            if (_isSelected == summary) return;

            _isSelected = summary;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }
}
