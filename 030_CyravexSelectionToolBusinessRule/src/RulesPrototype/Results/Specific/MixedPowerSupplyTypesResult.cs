/*
 * Reports two slots of a device whose power supply types are mixed, keeping the pair in left and
 * right order.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class MixedPowerSupplyTypesResult : BaseResult
    {
        public MixedPowerSupplyTypesResult(IBusinessObject associatedObject, ISlot leftSlot, ISlot rightSlot) : base(associatedObject)
        {
            LeftSlot = leftSlot;
            RightSlot = rightSlot;
        }

        /// <summary>
        /// The constructor keeps the order as the caller passes it; nothing here checks which slot
        /// lies further left.
        /// </summary>
        public ISlot LeftSlot { get; }
        public ISlot RightSlot { get; }
    }
}
