/*
 * Reports an ET 200SP HA interface module that sits in the wrong slot of its device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ImInWrongSlotResult(IEt200SpHaDevice device, IEt200SpHaInterfaceModule imInWrongSlot) : IResult
    {
        public IEt200SpHaDevice Device { get; } = device;

        /// <summary>
        /// Computed from Device rather than stored, so AssociatedObject and Device always return
        /// the same object.
        /// </summary>
        public IBusinessObject AssociatedObject
        {
            get => Device;
        }
        public IEt200SpHaInterfaceModule ImInWrongSlot { get; } = imInWrongSlot;
    }
}
