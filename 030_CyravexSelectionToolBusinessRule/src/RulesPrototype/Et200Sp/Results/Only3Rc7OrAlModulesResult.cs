/*
 * A result for the rule allowing only 3RC7 or AL modules. Device is the associated object as an
 * ET200SP device, or null.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal class Only3Rc7OrAlModulesResult : BaseResult
    {
        public Only3Rc7OrAlModulesResult(IBusinessObject associatedObject)
            : base(associatedObject)
        {
            Device = associatedObject as IEt200SpDevice;
        }

        public IEt200SpDevice? Device { get; }
    }
}
