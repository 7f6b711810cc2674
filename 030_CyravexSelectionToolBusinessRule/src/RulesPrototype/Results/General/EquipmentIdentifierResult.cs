/*
 * Reports an equipment identifier issue on a device, with the affected identifier item and,
 * optionally, the slot it concerns.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;

public sealed class EquipmentIdentifierResult : IResult
{
    public readonly IEquipmentIdentifierItem AffectedEquipmentIdentifierItem;
    /// <summary>
    /// Defaults to an empty string when the caller passes no slot name, so it is null only if null
    /// is passed explicitly.
    /// </summary>
    public readonly string SlotName;

    public EquipmentIdentifierResult(IBusinessObject device, IEquipmentIdentifierItem affectedEquipmentIdentifierItem,
        string slotName = "")
    {
        AffectedEquipmentIdentifierItem = affectedEquipmentIdentifierItem;
        SlotName = slotName;
        AssociatedObject = device;
    }

    public IBusinessObject AssociatedObject { get; }
}
