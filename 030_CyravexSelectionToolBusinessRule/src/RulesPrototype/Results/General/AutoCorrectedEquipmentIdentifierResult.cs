/*
 * Records that a rule auto-corrected an equipment identifier, keeping the device the result is
 * tied to.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;

public sealed class AutoCorrectedEquipmentIdentifierResult : IResult
{
    /// <summary>
    /// The identifier item involved in the correction, fixed at construction.
    /// </summary>
    public readonly IEquipmentIdentifierItem EquipmentIdentifierItem;

    public AutoCorrectedEquipmentIdentifierResult(IBusinessObject device, IEquipmentIdentifierItem equipmentIdentifier)
    {
        EquipmentIdentifierItem = equipmentIdentifier;
        AssociatedObject = device;
    }

    public IBusinessObject AssociatedObject { get; }
}
