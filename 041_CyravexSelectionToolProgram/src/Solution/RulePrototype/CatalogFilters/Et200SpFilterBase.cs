/*
 * Base for the ET200 SP catalog filters: subclasses implement ItemState, and two helpers pick a
 * unique selection out of a result list.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.CatalogFilters;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.CatalogFilters;

public abstract class Et200SpFilterBase : ICatalogFilter
{
    public abstract CatalogItemState ItemState(
        ICatalogItem item, 
        IReadOnlyResultList resultList
    );

    /// <summary>
    /// Exactly one DeviceSelectionResult is returned as is; zero, two or more yield a new
    /// NoDeviceSelectionResult.
    /// </summary>
    protected DeviceSelectionResult SingleDeviceSelectionOrNone(
        IReadOnlyResultList results
    )
    {
        var devices = results.Of<DeviceSelectionResult>().ToList(); 
        if (devices.Count == 1) return devices[0];
        return new NoDeviceSelectionResult();
    }
    
    /// <summary>
    /// Slots follow the same rule, so two SlotSelectionResults give NoSlotSelectionResult.
    /// </summary>
    protected SlotSelectionResult SingleSlotSelectionOrNone(
        IReadOnlyResultList resultList
    )
    {
        var slots = resultList.Of<SlotSelectionResult>().ToList();
        if (slots.Count == 1) return slots[0];
        return new NoSlotSelectionResult();
    }
} 
