/*
 * Reports a gap between modules on a device and records the slot where the gap was found.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class GapBetweenModulesResult : BaseResult
    {
        public GapBetweenModulesResult(IBusinessObject associatedObject, ISlot slot) : base(associatedObject)
        {
            // Only the slot reference is kept, so consumers read the slot's current state, not its
            // state at detection time.
            Slot = slot;
        }

        public ISlot Slot { get; }
    }
}
