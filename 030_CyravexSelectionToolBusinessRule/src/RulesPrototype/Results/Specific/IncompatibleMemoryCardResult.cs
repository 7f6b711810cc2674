/*
 * Marker result saying a rule found an incompatible memory card for the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    public class IncompatibleMemoryCardResult : BaseResult
    {
        public IncompatibleMemoryCardResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
