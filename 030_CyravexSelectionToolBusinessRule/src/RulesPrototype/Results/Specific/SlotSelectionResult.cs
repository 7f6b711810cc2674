/*
 * Slot-selection result that exposes the rack position of the selected slot.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

public class SlotSelectionResult(IBusinessObject associatedObject) : BaseResult(associatedObject)
{
    public int SlotPositionInRack
    {
        // Gives -1 when AssociatedObject is not a SlotBusinessObject; for example, a device object
        // yields -1.
        get => (AssociatedObject as SlotBusinessObject)?.SlotPositionInRack ?? -1;
    }
}
