/*
 * Flags an Ex power module issue at a given slot position of an ET 200SP base device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ExPowerModuleResult : BaseResult
    {
        public int SlotPosition { get; }
        public IEt200SpBaseDevice Device { get; }

        public ExPowerModuleResult(IEt200SpBaseDevice associatedObject, int slotPosition) : base(associatedObject)
        {
            SlotPosition = slotPosition;
            // Repeats the associated object with its concrete IEt200SpBaseDevice type, so callers
            // need no cast from AssociatedObject.
            Device = associatedObject;
        }
    }
}
