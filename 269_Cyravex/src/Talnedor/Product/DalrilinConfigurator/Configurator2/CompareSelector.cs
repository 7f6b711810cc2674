using Cyravex.ComponentModel;
using Cyravex.Plugin;
using System.Collections.Generic;
using NotificationObject = Cyravex.Plugin.NotificationObject;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2
{
    /// <summary>
    /// Represents a comparison selector that manages a collection of items and notifies observers of property changes.
    /// </summary>
    /// <remarks>The CompareSelector extends the NotificationObject class, enabling support for property
    /// change notifications. This is useful in scenarios such as data binding or MVVM patterns where UI updates are driven
    /// by property changes. The internal visibility of this class suggests it is intended for use within a specific
    /// assembly or implementation context rather than as part of the public API surface. Thread safety and specific
    /// comparison logic are not defined by this class and should be documented by consuming code if required.</remarks>
    internal class CompareSelector<T> : NotificationObject
    {
        /// <summary>
        /// Duplicates are allowed, because Add never checks Contains; an item added twice counts
        /// twice toward the two-item threshold.
        /// </summary>
        private readonly List<T> _items = [];
        private bool _showCompareBar;

        /// <summary>
        /// Gets the collection of items selected for comparison.
        /// </summary>
        public IEnumerable<T> Items => _items;

        /// <summary>
        /// Gets or sets a value indicating whether the compare bar for the modules is displayed.
        /// </summary>
        public bool ShowCompareBar
        {
            get => _showCompareBar;
            set
            {
                // Returning early means setting the same value raises no change notification.
                if (_showCompareBar == value)
                {
                    return;
                }

                _showCompareBar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Adds the specified item to the collection and updates UI according to the number of items.
        /// If at least 2 items are now in the collection the compare bar is displayed.
        /// </summary>
        /// <param name="item">The item to add to the collection. Cannot be null.</param>
        public void Add(T item)
        {
            _items.Add(item);
            //show compare bar if we have more than one element
            if (_items.Count > 1)
            {
                // The bar is only ever shown from here and never hidden; after a single Add the
                // flag keeps its previous value.
                ShowCompareBar = true;
            }
        }

        /// <summary>
        /// Determines whether the collection contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        /// <returns>true if the specified object is found in the collection; otherwise, false.</returns>
        public bool Contains(T item)
        {
            // Uses the default equality of T, so for reference types a different instance with
            // equal data is not found unless T overrides Equals.
            return _items.Contains(item);
        }

        /// <summary>
        /// Removes the specified item from the collection.
        /// </summary>
        /// <remarks>If the specified item is not found in the collection, the collection remains unchanged.
        /// If the number of items falls below two after removal, the compare bar is hidden.</remarks>
        /// <param name="item">The item to remove from the collection. Must not be null.</param>
        public void Remove(T item)
        {
            // List.Remove takes out only the first matching entry, so a duplicate stays in the
            // list.
            _items.Remove(item);
            // This runs even when nothing was removed, so removing an unknown item while fewer
            // than two items exist still clears the flag.
            if (_items.Count < 2)
            {
                //hide compare bar if we have less than two elements anymore
                ShowCompareBar = false;
            }
        }
    }
}
