/*
 * Result naming an interface module to delete from an IEt200SpHaDevice. AssociatedObject is read
 * from Device on each access, so both always refer to the same device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class DanglingImResult(IEt200SpHaDevice device, IEt200SpHaInterfaceModule moduleToDelete) : IResult
    {
        public IEt200SpHaDevice Device { get; } = device;
        public IBusinessObject AssociatedObject => Device;
        public IEt200SpHaInterfaceModule ModuleToDelete { get; } = moduleToDelete;
    }
}
