using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2
{
    /// <summary>
    /// Provides a generic mechanism to synchronize an existing ObservableCollection with an updated collection of keys.
    /// </summary>
    /// <remarks>This utility is designed to efficiently update, add, or remove items in an ObservableCollection
    /// based on changes to a reference list of keys. It helps minimize unnecessary collection operations and change
    /// notifications, which can improve performance in UI scenarios where data binding is used. Typical scenarios
    /// include synchronizing UI elements with data models or refreshing filtered views of dynamic data. The entry point
    /// is internal and intended for use within the same assembly.</remarks>
    internal static class CollectionUpdater
    {
        /// <summary>
        /// Adds missing items to the list using a factory method until the specified count is reached.
        /// </summary>
        /// <param name="items">The list to which new items will be added. Cannot be null.</param>
        /// <param name="newKeys">The collection of keys used to generate new items.</param>
        /// <param name="itemFactory">A function that creates a new item from a key.</param>
        /// <param name="missingItemsCount">The number of missing items to add.</param>
        /// <param name="offset">The starting index in the key list for item creation.</param>
        private static void AddMissingItems<TValue, TItem>(
            IList<TItem> items,
            IReadOnlyList<TValue> newKeys,
            Func<TValue, TItem> itemFactory,
            int missingItemsCount,
            int offset
        )
        {
            // Runs zero times when the count is zero or negative, so calling this when there are
            // more items than keys adds nothing.
            for (int i = 0; i < missingItemsCount; i++)
            {
                // Keys are read from index offset upward; with 3 existing items and 5 keys, keys 3
                // and 4 are turned into new items and appended.
                items.Add(itemFactory(newKeys[i + offset]));
            }
        }

        /// <summary>
        /// Removes the specified number of items from the end of the list.
        /// </summary>
        /// <param name="items">The list from which items will be removed. Cannot be null.</param>
        /// <param name="excessItemsCount">The number of items to remove from the end of the list. Must be greater than or equal to zero.</param>
        private static void RemoveExcessItems<TItem>(
            IList<TItem> items,
            int excessItemsCount
        )
        {
            // A zero or negative count removes nothing, which lets the caller pass the raw
            // difference without clamping it.
            for (int i = 0; i < excessItemsCount; i++)
            {
                // Items are always taken from the end, so the positions already paired with keys
                // stay where they are and no later item is shifted.
                items.RemoveAt(items.Count - 1);
            }
        }

        /// <summary>
        /// Updates the items in the provided collection to match the specified list of new key sources. Existing items
        /// are updated in place, new items are added if there are more keys than items, and excess items are removed if
        /// there are fewer keys than items.
        /// </summary>
        /// <typeparam name="TValue">The type of the source values used to update or create items in the collection.</typeparam>
        /// <typeparam name="TItem">The type of items contained in the collection.</typeparam>
        /// <param name="items">The collection of items to be updated. After the method completes, this collection will contain exactly one
        /// item for each value in <paramref name="newKeys"/>.</param>
        /// <param name="newKeys">A read-only list of source values used to update or create items in the collection. The collection will be
        /// synchronized to match this list.</param>
        /// <param name="itemUpdate">An action that updates an existing item using the corresponding source value. Cannot be <see
        /// langword="null"/>.</param>
        /// <param name="itemFactory">A function that creates a new item from a source value. Cannot be <see langword="null"/>.</param>
        internal static void UpdateCollection<TValue, TItem>(
            Collection<TItem> items,
            IReadOnlyList<TValue> newKeys,
            Action<TItem, TValue> itemUpdate,
            Func<TValue, TItem> itemFactory
        )
        {
            // determine which items have to be added/removed
            int existingItemsCount = items.Count;
            int newKeysCount = newKeys.Count;
            // Only positions present in both lists are updated in place; with 5 items and 3 keys,
            // items 0 to 2 are updated and 3 and 4 are then dropped.
            int itemsToUpdateCount = Math.Min(newKeysCount, existingItemsCount);
            // this has no impact on the collection items themselves (therefore no notifications need to be raised)
            // => collection items properties that need to be updated afterwards have already the same value (all items in the collection should be of the same type)
            UpdateExistingItems(items, newKeys, itemUpdate, itemsToUpdateCount);
            // add missing items if any
            int missingItemsCount = newKeysCount - existingItemsCount;
            // The count is negative when the list shrinks, and the loop then adds nothing; the
            // offset equals the old item count, so the first new item takes the first key with no
            // partner.
            AddMissingItems(items, newKeys, itemFactory, missingItemsCount, existingItemsCount);
            // remove excess items if any
            int excessItemsCount = existingItemsCount - newKeysCount;
            // This is negative when the list grows and then removes nothing; at most one of the
            // add and remove steps ever changes the list.
            RemoveExcessItems(items, excessItemsCount);
        }

        /// <summary>
        /// Updates the specified number of items in the provided list using values from a list of new keys.
        /// </summary>
        /// <remarks>Only a limited number of items, as specified by <paramref name="itemsToUpdateCount"/>, are updated.</remarks>
        /// <typeparam name="TValue">The type of values in the list of new keys.</typeparam>
        /// <typeparam name="TItem">The type of items in the list to be updated.</typeparam>
        /// <param name="items">The list of items to be updated. Each item corresponds to a key in the list of new keys.</param>
        /// <param name="newKeys">The list of new key values used to update the items.</param>
        /// <param name="itemUpdate">An action that performs the update operation on an item, using the corresponding value from the list of new
        /// keys.</param>
        /// <param name="itemsToUpdateCount">The number of items to update in the list</param>
        private static void UpdateExistingItems<TValue, TItem>(
            IList<TItem> items,
            IReadOnlyList<TValue> newKeys,
            Action<TItem, TValue> itemUpdate,
            int itemsToUpdateCount
        )
        {
            // Item i is always paired with key i, so matching is by position and never by key
            // equality; a key that moves changes the data of the item in that slot.
            for (int i = 0; i < itemsToUpdateCount; i++)
            {
                itemUpdate(items[i], newKeys[i]);
            }
        }
    }
}
