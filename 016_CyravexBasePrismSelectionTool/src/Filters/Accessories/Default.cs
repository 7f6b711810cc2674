/*
 * A no-op accessory filter and calculator: FilterItems leaves the groups untouched,
 * MapAccessoryMlfbs hands back the given MLFBs unchanged, both preset members yield fresh empty
 * lists, and HasAccessoriesType reports true, so callers see every accessory type as available
 * with nothing preselected.
 */
using System.Collections.Generic;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories;

internal class Default : IAccessoryTypeFilter, IAccessoryCalculator
{
    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb,
        IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
    }

    public IEnumerable<string> MapAccessoryMlfbs(string? catalogMlfb, IEnumerable<string> accessoryMlfbs,
        Device device, Slot slot, ISolutionGraph? solutionGraph)
    {
        return accessoryMlfbs;
    }

    public IEnumerable<string> PreSetAccessoryTypes
    {
        get
        {
            return new List<string>();
        }
    }

    public IEnumerable<string> PreSetAccessories(IDictionary<string, IEnumerable<string>> accessoriesSelections,
        string mlfb)
    {
        return new List<string>();
    }

    /// <summary>
    /// Always true, whatever the catalog MLFB, slot or solution graph, including a null catalog
    /// MLFB.
    /// </summary>
    public bool HasAccessoriesType(string? catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        return true;
    }
}
