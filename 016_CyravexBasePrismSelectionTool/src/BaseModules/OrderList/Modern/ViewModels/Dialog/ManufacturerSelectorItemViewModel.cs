/*
 * Models one node of a two-level manufacturer tree with tri-state selection. The root is built
 * with no manufacturer info, and its children, one per manufacturer, are created lazily through
 * ManufacturerSelectionHelper. Setting a definite IsSelected pushes the value down to every
 * descendant and raises IsSelected across the subtree. Each parent listens to its children and
 * recomputes its own state from all its descendants, writing the field directly so the change does
 * not cascade back down. Count adds a node's own count to its children's, and SortName orders
 * manufacturers by descending count.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Text;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Dialog
{
    public class ManufacturerSelectorItemViewModel : ViewModelBase
    {
        private ObservableCollection<ManufacturerSelectorItemViewModel>? _children;
        private bool? _isSelected;
        private readonly int ownCount;

        private readonly ISolutionGraph _graph;

        public ManufacturerSelectorItemViewModel(ManufacturerInfo manufacturerInfo, int count, OrderListModernModel orderListModel, ISolutionGraph graph)
        {
            ManufacturerInfo = manufacturerInfo;
            OrderListModel = orderListModel;
            ownCount = count;
            _graph = graph;
        }

        /// <summary>
        /// The root is constructed with a count of 0, so its Count is the sum of its manufacturers'
        /// counts.
        /// </summary>
        public int Count => ownCount + Children.Sum(c => c.Count);

        public ObservableCollection<ManufacturerSelectorItemViewModel> Children
        {
            get
            {
                // Children are created on first access, and each gets OnChildChanged attached, so
                // the parent follows every change of a child's IsSelected.
                if (_children == null)
                {
                    _children = new ObservableCollection<ManufacturerSelectorItemViewModel>(GetChildren());
                    foreach (var child in _children)
                    {
                        child.PropertyChanged += OnChildChanged;
                    }
                }

                return _children;
            }
        }

        /// <summary>
        /// The Other entry shows a localized name instead of its own Name.
        /// </summary>
        public string DisplayName => ManufacturerInfo != ManufacturerInfo.Other ? ManufacturerInfo.Name : ServiceLocator.Current.GetInstance<ITextAppComponent>().GetText("CA.Popup.OtherManufacturerName");

        public bool HasChildren => Children.Count > 0;

        public bool IsExpanded => true;

        public bool? IsSelected
        {
            get => _isSelected;
            set
            {
                // True or false is pushed to all descendants even when this node already holds
                // that value; null is only stored and leaves the descendants unchanged.
                if (value.HasValue)
                {
                    OnSelectionChanged(value.Value);
                }
                if (_isSelected == value)
                    return;

                _isSelected = value;

                // Every node of the subtree raises IsSelected, which lets each listening parent's
                // OnChildChanged recompute its state.
                foreach (var i in GetAsFlatList())
                {
                    i.RaisePropertyChanged(nameof(IsSelected));
                }
            }
        }

        public ManufacturerInfo ManufacturerInfo { get; private set; }
        protected OrderListModernModel OrderListModel { get; }

        /// <summary>
        /// A smaller number means a larger count: a count of 5 gives int.MaxValue - 5 = 2147483642,
        /// zero-padded to 32 digits, so higher counts sort first in ascending order. Other always
        /// uses int.MaxValue and sorts after every manufacturer with a count above zero. Ties are
        /// broken by name.
        /// </summary>
        public string SortName => ((int)(int.MaxValue - (this.ManufacturerInfo == ManufacturerInfo.Other ? 0 : this.Count))).ToString("D32") + "#####" + this.ManufacturerInfo.Name;

        public override void Dispose()
        {
            // Each child is detached from OnChildChanged before it is disposed.
            foreach (var child in Children)
            {
                child.PropertyChanged -= OnChildChanged;
                child.Dispose();
            }

            base.Dispose();
        }

        public IEnumerable<ManufacturerSelectorItemViewModel> GetAsFlatList()
        {
            yield return this;

            foreach (var viewModel in Children.SelectMany(child => child.GetAsFlatList()))
            {
                yield return viewModel;
            }
        }

        protected List<ManufacturerSelectorItemViewModel> GetChildren()
        {
            // Only the root, which has no manufacturer info, has children, so every manufacturer
            // node is a leaf.
            if (this.ManufacturerInfo != null)
            {
                return new List<ManufacturerSelectorItemViewModel>();
            }
            // Each entry pairs a manufacturer (Key) with its count (Value) for this graph.
            var children = ManufacturerSelectionHelper.GetChildren(this.OrderListModel.ManufacturerInfoService, OrderListModel.DriveTrainService, _graph);
            return children.Select(entry => new ManufacturerSelectorItemViewModel(entry.Key, entry.Value, OrderListModel, _graph)).ToList();
        }

        private void OnChildChanged(object? sender, PropertyChangedEventArgs e)
        {
            // All descendants, not only direct children, decide the state; a descendant with a
            // null state clears only the all-selected flag.
            bool isAllSelected = true;
            bool isNoSelected = true;
            foreach (var parentViewModel in GetAsFlatList())
            {
                if (parentViewModel != this)
                {
                    if (parentViewModel.IsSelected != true)
                        isAllSelected = false;
                    if (parentViewModel.IsSelected == true)
                        isNoSelected = false;
                }
            }

            // For example, one child true and one false leaves both flags cleared, so the state
            // becomes null. With no descendants both flags stay set, and false wins because it is
            // assigned last.
            if (isAllSelected)
                _isSelected = true;
            if (isNoSelected)
                _isSelected = false;
            if (!isAllSelected && !isNoSelected)
                _isSelected = null;

            // The field was set directly, bypassing the setter's cascade to descendants, so the
            // change is announced here.
            RaisePropertyChanged(nameof(IsSelected));
        }

        protected void OnSelectionChanged(bool value)
        {
            foreach (var child in GetAsFlatList())
            {
                if (child != this)
                {
                    child.IsSelected = value;
                }
            }
        }

        public void UpdateSelectionStatus()
        {
            // Leaves have no state to derive, so they keep whatever was set on them.
            if (!Children.Any())
            {
                return;
            }

            // This reuses the child-change handler to derive this node's state from its
            // descendants; the handler reads neither sender nor the event arguments.
            OnChildChanged(this, null);
        }
    }
}
