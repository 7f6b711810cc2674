/*
 * Filters memory card items in an accessory type graph, using the catalog MLFB, groups, device,
 * slot, solution graph and the name of the memory card option.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper
{   
    public interface IMemoryCardFilter
    {
        void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph, string memoryCardOptionName);
    }
}
