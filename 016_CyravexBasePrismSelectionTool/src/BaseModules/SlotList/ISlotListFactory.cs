/*
 * Builds slot summaries from devices, the solution graph and the product service, works out which
 * slot list parts are visible, and tells whether the devices have a slot list at all.
 */
using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList
{
    public interface ISlotListFactory
    {
        IEnumerable<SlotSummary> GetSlotList(IEnumerable<Device> devices, ISolutionGraph solutionGraph, IProductService productService);

        SlotListVisibilities GetSlotListVisibilities(IEnumerable<SlotSummary> summaries, ISolutionGraph solutionGraph);
        
        bool HasSlotList(IEnumerable<Device> devices, ISolutionGraph solutionGraph, IProductService productService);
    }
}
