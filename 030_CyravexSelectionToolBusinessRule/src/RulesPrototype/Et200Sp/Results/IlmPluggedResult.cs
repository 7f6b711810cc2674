/*
 * A result that marks the associated object. It also exposes that object as an ET200SP device,
 * which is null if the cast fails.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal class IlmPluggedResult : BaseResult
    {
        public IlmPluggedResult(IBusinessObject associatedObject) : base(associatedObject)
        {
            Device = associatedObject as IEt200SpDevice;
        }

        public IEt200SpDevice? Device { get; }
    }
}
