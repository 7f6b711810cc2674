/*
 * Accepts only interface modules, and only in the first two rack positions.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal class Et200SpHaSlotValidator : ISlotValidator
{
    public bool IsSuitableSlotFor(ISlot slot, params string[] articleGroups)
    {
        // Example: ("Interfacemodule") at position 2 gives false. ("Module") at position 0 also
        // gives false, because the group match is exact and case-sensitive.
        return articleGroups.Contains("Interfacemodule") && slot.SlotPositionInRack is 0 or 1;
    }
}
