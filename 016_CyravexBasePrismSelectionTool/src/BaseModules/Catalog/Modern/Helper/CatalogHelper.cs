/*
 * Helpers for ordering and navigating catalog items whose Position is a dot-separated path of
 * numeric segments, such as "0.4.7". ChildrenForSubRoot merges a parent's known children with
 * plugin-supplied items that sit exactly one level below it, then orders them by their last
 * segment. ReorderCatalogEntries separates plugin entries that share a position under the same
 * parent. GetNavigationTree builds a root-first path. SortItems applies a graph-aware comparer
 * only when all the conditions in UseSmartSorting hold.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern;
using Cyravex.Base.Prism.SelectionTool.data.AI;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper
{
    public static class CatalogHelper
    {
        private const char CatalogItemPositionSplitChar = '.';
        /// <summary>
        /// GetNavigationTree leaves items of these types out of its path, but it still visits their
        /// parents.
        /// </summary>
        private static readonly IEnumerable<string> IgnorCatalogTypes = new List<string>
        {
            "Grouping",
        };

        public static IEnumerable<ICatalogItem> ChildrenForSubRoot(
            ICatalogItem item, 
            IEnumerable<ICatalogItem> catalogItems,
            IPluginRepository pluginRepository)
        {
            // Plugin items are filtered here by the root prefix, so GetUnionCatalogItems checks
            // depth and the later segments but not the root segment.
            var rootPrefix = RootPrefixFor(item);

            var allPluginCatalogItems = pluginRepository.GetCatalogItems(item)
                .Where(c => c.Position.StartsWith(rootPrefix));

            var unionItems = GetUnionCatalogItems(item, catalogItems, allPluginCatalogItems);

            // OrderBy is stable, so items with equal last segments keep their union order: catalog
            // items first, then plugin items.
            return unionItems.OrderBy(ItemPosition);
        }

        private static int ItemPosition(ICatalogItem item)
        {
            // Only the last segment counts, so "0.4.12" sorts as 12. A non-numeric or empty last
            // segment sorts as 0.
            return int.TryParse(item.Position.Split(CatalogItemPositionSplitChar).LastOrDefault(), out var position) 
                ? position : 0;
        }

        public static int GetLastPositionValue(ICatalogItem catalogItem)
        {
            ArgumentNullException.ThrowIfNull(catalogItem);

            if (string.IsNullOrEmpty(catalogItem.Position))
            {
                throw new ArgumentNullException(nameof(catalogItem));
            }

            // With no dot, LastIndexOf returns -1 and the whole Position is taken, so "7" yields
            // 7. A trailing dot, as in "0.4.", leaves an empty part and throws.
            var indexOfLastDot = catalogItem.Position.LastIndexOf(CatalogItemPositionSplitChar);
            var lastCatalogPositionPart = catalogItem.Position.Substring(indexOfLastDot + 1);
            if (string.IsNullOrEmpty(lastCatalogPositionPart))
            {
                throw new CatalogPresenterException(
                    $"The last position could not be determined. (Full-Position: {catalogItem.Position})");
            }

            if (!int.TryParse(lastCatalogPositionPart, out var lastCatalogPosition))
            {
                throw new CatalogPresenterException(
                    $"The last position could not be parsed to integer. (Position: {lastCatalogPositionPart})");
            }

            return lastCatalogPosition;
        }

        public static IEnumerable<ICatalogItem> GetNavigationTree(ICatalogItem catalogItem)
        {
            if (catalogItem is null)
            {
                return new List<ICatalogItem>();
            }

            var items = new List<ICatalogItem>();
            // Walks from the item up through ParentCatalogItem to the root, and the reverse
            // afterwards puts the root first. For example, Root > B > A (Grouping) becomes [Root,
            // B].
            for (var item = catalogItem; item != null; item = item.ParentCatalogItem)
            {
                if (IgnorCatalogTypes.Contains(item.CatalogItemType))
                {
                    continue;
                }

                items.Add(item);
            }

            items.Reverse();
            return items;
        }

        public static void SortItems(
            bool useSmartSorting,
            CatalogItemViewModel parent,
            List<CatalogItemViewModel> searchInputCatalogItems,
            ISolutionGraph graph)
        {
            if (!UseSmartSorting(
                    useSmartSorting,
                    parent.IsSmartSortAllowed,
                    graph,
                    containsDeviceType: searchInputCatalogItems.Select(catalogItem => catalogItem.CatalogItem)
                        .Any(catalogItem => catalogItem.CatalogItemType == "DeviceType")))
            {
                return;
            }

            // The list is sorted in place. A feature mode other than the two handled leaves its
            // order unchanged.
            var featureMode = FeatureFlags.Service.GetMode(SmartAssistantImplementationFeature.Instance);
            if (featureMode == SmartAssistantImplementationFeature.DefaultMode)
            {
                searchInputCatalogItems.Sort(new CatalogItemComparer(graph));
            }
            else if (featureMode == SmartAssistantImplementationFeature.NectarMode)
            {
                searchInputCatalogItems.Sort(new NectarCatalogItemComparer(graph));
            }
        }

        public static bool UseSmartSorting(
            bool isSmartAssistantActive,
            bool isSmartSortAllowedForParentCatalogItem,
            ISolutionGraph graph,
            bool containsDeviceType)
        {
            // All four conditions must hold. Because && short-circuits, the graph's cart is
            // queried only after both flags pass.
            return isSmartAssistantActive
                   && isSmartSortAllowedForParentCatalogItem
                   && graph.HasArticlesInCart()
                   && !containsDeviceType;
        }

        public static void ReorderCatalogEntries(List<PluginCatalogEntry> pluginCatalogDataEntries)
        {
            // Duplicates are resolved only among siblings, so equal positions under different
            // parents stay as they are.
            var groupedCatalogEntries = pluginCatalogDataEntries
                .GroupBy(d => d.GetParent())
                .ToList();

            var loopCounter = 0;

            bool foundAbnormal;
            do
            {
                // The counter caps the work at 10000 passes, so positions that never settle end
                // the method without an error.
                loopCounter++;
                foundAbnormal = false;

                foreach (var groupedCatalogEntry in groupedCatalogEntries)
                {
                    // The duplicate keys are collected when this grouping is first enumerated, so
                    // positions moved below are rechecked only in the next pass.
                    foreach (int doubleKey in groupedCatalogEntry.GroupBy(c => c.GetRawPosition())
                                 .Where(c => c.Count() > 1)
                                 .Select(c => c.Key))
                    {
                        var incPosCounter = doubleKey + 1;

                        // The first entry with the duplicated position keeps it, and the others
                        // get doubleKey+1, +2 and so on. These new values may collide with
                        // existing positions, hence the outer loop. Example: 1,1,1,2 becomes
                        // 1,2,3,2, then 1,2,3,3, then 1,2,3,4, and a fourth pass finds nothing.
                        foreach (var pluginCatalogEntry in groupedCatalogEntry
                                     .Where(c => c.GetRawPosition() == doubleKey)
                                     .Skip(1))
                        {
                            pluginCatalogEntry.SetRawPosition(incPosCounter);

                            incPosCounter += 1;
                            foundAbnormal = true;
                        }
                    }
                }

                // Repeat while any position is double used
            } while (foundAbnormal && loopCounter < 10000);
        }

        private static IEnumerable<ICatalogItem> GetUnionCatalogItems(
            ICatalogItem parent, 
            IEnumerable<ICatalogItem> catalogItems,
            IEnumerable<ICatalogItem> pluginCatalogItems)
        {
            // Always builds a new list, so adding plugin items never changes the caller's
            // collection.
            var unionItems = (catalogItems as IList<ICatalogItem> ?? catalogItems.ToList()).ToList();

            var parentSplittedPositions = parent.Position.Split('.');
            foreach (var pluginCatalogItem in pluginCatalogItems)
            {
                var childrenSplittedPositions = pluginCatalogItem.Position.Split('.');

                if (IsChildPosition(parentSplittedPositions, childrenSplittedPositions))
                {
                    unionItems.Add(pluginCatalogItem);
                }
            }

            return unionItems;
        }

        private static bool IsChildPosition(string[] parent, string[] child)
        {
            if (parent.Length + 1 != child.Length)
            {
                return false;
            }

            for (var i = 1; i < parent.Length; i++)
            {
                if (parent[i] != child[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returnes the prefix in the format "\d+\." for a given CatalogItem.
        /// </summary>
        private static string RootPrefixFor(ICatalogItem item)
        {
            // Any Id other than the two listed maps to "9999.".
            return item.Id switch
            {
                "Family" => "0.",
                "200" => "200.",
                _ => "9999.",
            };
        }
    }
}
