/*
 * Reports a power bus incompatibility at a given slot position of a device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class PowerBusIncompatibleResult : BaseResult
    {
        /// <summary>
        /// The position is stored as passed, with no range check.
        /// </summary>
        public int SlotPosition { get; }

        public PowerBusIncompatibleResult(IBusinessObject associatedObject, int slotPosition) : base(associatedObject)
        {
            SlotPosition = slotPosition;
        }
    }
}
