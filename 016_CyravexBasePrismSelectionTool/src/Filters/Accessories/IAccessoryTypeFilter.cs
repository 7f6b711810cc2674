/*
 * Filters accessory items for a catalog MLFB in a device slot, reports whether that slot has the
 * accessory type, and maps accessory MLFBs in the same context.
 */
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories
{
    public interface IAccessoryTypeFilter
    {
        void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph);

        bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph);

        /// <summary>
        /// Returns a sequence of MLFB strings, taking the same catalog MLFB, device, slot and graph
        /// context that FilterItems uses.
        /// </summary>
        IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph);
    }
}
