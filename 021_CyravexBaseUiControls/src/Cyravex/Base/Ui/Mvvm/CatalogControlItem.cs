using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Cyravex.Base.Ui.Mvvm
{
    /// <summary>
    /// A node of the catalog tree that the catalog search box searches: its text, its children and whether it
    /// is the selected node.
    /// </summary>
    internal class CatalogControlItem : INotifyPropertyChanged
    {
        private bool _isSelected;

        public CatalogControlItem(string text)
        {
            Text = text;
            Items.CollectionChanged += OnItemsChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text { get; }

        public ObservableCollection<CatalogControlItem> Items { get; } = new ObservableCollection<CatalogControlItem>();

        /// <summary>
        /// gets the node whose Items hold this one (null for the root)
        /// </summary>
        public CatalogControlItem Parent { get; private set; }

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
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }

        /// <summary>
        /// gets this node and all below it, depth first in display order
        /// </summary>
        public IEnumerable<CatalogControlItem> SelfAndDescendants()
        {
            yield return this;
            foreach (var item in Items)
            {
                foreach (var descendant in item.SelfAndDescendants())
                {
                    yield return descendant;
                }
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (CatalogControlItem item in e.OldItems ?? new List<CatalogControlItem>())
            {
                item.Parent = null;
            }

            foreach (CatalogControlItem item in e.NewItems ?? new List<CatalogControlItem>())
            {
                item.Parent = this;
            }
        }
    }
}
