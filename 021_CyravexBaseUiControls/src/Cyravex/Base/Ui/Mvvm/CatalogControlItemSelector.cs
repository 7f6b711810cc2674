using System;
using System.Linq;
using Cyravex.Base.Ui.Controls;

namespace Cyravex.Base.Ui.Mvvm
{
    /// <summary>
    /// Finds the next catalog node whose text contains a search text (ignoring case) and selects it: in display
    /// order after the current node (Down) or before it (Up), starting over at the other end of the tree.
    /// </summary>
    internal class CatalogControlItemSelector
    {
        /// <returns>true when a node was found and selected; the selection is left as it is otherwise</returns>
        public bool TryFindAndSelectItem(CatalogControlItem currentItem, string text, SearchDirection direction)
        {
            if (currentItem == null || string.IsNullOrEmpty(text))
            {
                return false;
            }

            var root = currentItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }

            var items = root.SelfAndDescendants().ToList();
            var start = items.IndexOf(currentItem);
            var step = direction == SearchDirection.Down ? 1 : items.Count - 1;
            for (var i = 1; i < items.Count; i++)
            {
                var candidate = items[(start + i * step) % items.Count];
                if (candidate.Text?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    items.ForEach(item => item.IsSelected = false);
                    candidate.IsSelected = true;
                    return true;
                }
            }

            return false;
        }
    }
}
