/*
 * Slot-selection result with nothing selected, tied to a new NullBusinessObject.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

public class NoSlotSelectionResult : SlotSelectionResult
{
    public NoSlotSelectionResult() : base(new NullBusinessObject())
    {
    }
}
