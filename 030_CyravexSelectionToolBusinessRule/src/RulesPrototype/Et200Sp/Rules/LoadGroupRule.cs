/*
 * Splits the plugged modules, in slot order, into load groups of consecutive base units. It yields
 * one LoadGroupResult per group, keyed by the slot position of the group's first base unit.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal sealed class LoadGroupRule : IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        var baseUnitsCurrentLoadGroup = new List<BaseUnit>();
        int? lastLoadGroup = null;

        foreach (var pluggedModule in device.PluggedModules.OrderBy(m => m.SlotPositionInRack))
        {
            var baseUnit = GetBaseUnit(pluggedModule);
            var isInfeed = baseUnit != null && baseUnit.IsInfeed;

            // A module without a base unit, or an infeed base unit, closes the open group. For
            // example, slots 1 infeed, 2 base, 3 infeed and 4 none give a group at 1 with slots 1
            // and 2 and a group at 3 with slot 3.
            if ((baseUnit == null || isInfeed) && lastLoadGroup != null)
            {
                yield return new LoadGroupResult(device, lastLoadGroup.Value, baseUnitsCurrentLoadGroup);
                
                baseUnitsCurrentLoadGroup.Clear();
                
                lastLoadGroup = null;
            }

            if (baseUnit != null)
            {
                baseUnitsCurrentLoadGroup.Add(baseUnit);

                // Only the first base unit after a close sets the key, so an infeed opens the next
                // group.
                lastLoadGroup ??= pluggedModule.SlotPositionInRack;

            }

        }

        // Flushes the group still open after the last module.
        if (lastLoadGroup != null)
        {
            yield return new LoadGroupResult(device, lastLoadGroup.Value, baseUnitsCurrentLoadGroup);
        }
        
        
    }
    
    private static BaseUnit? GetBaseUnit(IPluggedModule pluggedModule)
    {
        var baseUnitAccessory = pluggedModule.Accessories().FirstOrDefault(IsBaseUnit);
        
        if (baseUnitAccessory != null)
        {
            return new BaseUnit(baseUnitAccessory);
        }
        
        return null;
    }

    private static bool IsBaseUnit(IAccessory accessory)
    {
        return accessory.IsMemberOfArticleGroup("BaseUnit");
    }
}
