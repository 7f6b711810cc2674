/*
 * A result that pairs an ET200SP device with the one module found incompatible with the
 * engineering system. The device is also the associated object passed to BaseResult.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal class IncompatibleWithEngineeringSystemResult : BaseResult
    {
        public IncompatibleWithEngineeringSystemResult(IEt200SpDevice associatedObject, IModule module) : base(associatedObject)
        {
            Device = associatedObject;
            Module = module;
        }

        public IEt200SpDevice Device { get; }
        public IModule Module { get; }
    }
}
