/*
 * Reports an ET 200SP HA interface module on a device that has no matching dummy interface module.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class MissingDummyImResult(IEt200SpHaDevice device, IEt200SpHaInterfaceModule imWithoutDummy) : IResult
    {
        public IEt200SpHaDevice Device { get; } = device;
        /// <summary>
        /// Returns Device, so AssociatedObject and Device always refer to the same object.
        /// </summary>
        public IBusinessObject AssociatedObject
        {
            get => Device;
        }
        public IEt200SpHaInterfaceModule ImWithoutDummy { get; } = imWithoutDummy;
    }
}
