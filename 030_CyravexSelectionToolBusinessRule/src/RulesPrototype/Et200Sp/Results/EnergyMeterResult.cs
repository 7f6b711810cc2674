/*
 * A sealed result that holds a slot position in the rack and the associated object as an ET200SP
 * device. Device is null when the object is not an IEt200SpDevice.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal sealed class EnergyMeterResult : BaseResult
    {
        public EnergyMeterResult(IBusinessObject associatedObject, int slotPositionInRack) : base(associatedObject)
        {
            SlotPositionInRack = slotPositionInRack;
            Device = associatedObject as IEt200SpDevice;
        }

        public IEt200SpDevice? Device { get; }

        public int SlotPositionInRack { get; }
    }
}
