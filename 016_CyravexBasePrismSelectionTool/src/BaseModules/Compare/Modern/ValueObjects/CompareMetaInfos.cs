/*
 * Bundles the catalog items to compare with a flag for comparing across product groups, which
 * defaults to false.
 */
using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;

public class CompareMetaInfos
{
    public IList<CatalogItem> CompareItems { get; }
    public bool CompareDifferentProductGroups { get; }

    /// <summary>
    /// The list is stored as passed, so later changes by the caller show through.
    /// </summary>
    public CompareMetaInfos(IList<CatalogItem> catalogItems, bool compareDifferentProductGroups = false)
    {
        CompareItems = catalogItems;
        CompareDifferentProductGroups = compareDifferentProductGroups;
    }
}
