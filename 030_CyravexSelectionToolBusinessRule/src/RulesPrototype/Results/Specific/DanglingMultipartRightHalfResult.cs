/*
 * Result linking an IEt200SpHaDevice to one IModule reported as dangling. AssociatedObject simply
 * returns Device, so consumers handling generic results still reach the device passed in.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class DanglingMultipartRightHalfResult(IEt200SpHaDevice device, IModule danglingModule) : IResult
    {
        public IEt200SpHaDevice Device { get; } = device;
        public IModule DanglingModule { get; } = danglingModule;
        public IBusinessObject AssociatedObject => Device;
    }
}
