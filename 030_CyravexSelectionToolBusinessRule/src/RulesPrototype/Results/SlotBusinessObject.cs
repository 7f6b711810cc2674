/*
 * Wraps a model slot as a business object and exposes its rack position. Its Identifiable is built
 * from the slot's id, and two slot wrappers are equal when their slot ids match.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results
{
    internal class SlotBusinessObject : IBusinessObject
    {
        private readonly Slot _slot;
        public SlotBusinessObject(Slot slot)
        {
            _slot = slot;
            Identifiable = new Identifiable { Id = slot.Id };
        }

        public int SlotPositionInRack => _slot.SlotPositionInRack;

        public bool Equals(IBusinessObject? other) => other is SlotBusinessObject o && o._slot.Id == _slot.Id;

        public Identifiable Identifiable { get; }
    }
}
