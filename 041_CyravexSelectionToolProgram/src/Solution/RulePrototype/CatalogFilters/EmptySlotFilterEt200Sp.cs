/*
 * ET200 SP catalog filter that fetches the single device and slot selections from the result list,
 * then reports CatalogItemState.None for every item.
 */
using Cyravex.Business.SelectionTool.CatalogFilters;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.CatalogFilters;

public class EmptySlotFilterEt200Sp : Et200SpFilterBase
{
    public override CatalogItemState ItemState(ICatalogItem item, IReadOnlyResultList resultList)
    {
        SingleDeviceSelectionOrNone(resultList); 
        SingleSlotSelectionOrNone(resultList); 

        return CatalogItemState.None; 
    }
} 
