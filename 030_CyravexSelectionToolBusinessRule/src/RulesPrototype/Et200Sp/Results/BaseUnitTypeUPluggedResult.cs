/*
 * A result that records the ET200SP device and a slot position in its rack. The device is also
 * handed to BaseResult as the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal class BaseUnitTypeUPluggedResult : BaseResult
    {
        public BaseUnitTypeUPluggedResult(IEt200SpDevice device, int slotPositionInRack) : base(device)
        {
            Device = device;
            SlotPositionInRack = slotPositionInRack;
        }

        public IEt200SpDevice Device { get; }
        public int SlotPositionInRack { get; }
    }
}
