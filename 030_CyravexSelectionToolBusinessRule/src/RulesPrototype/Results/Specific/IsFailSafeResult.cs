/*
 * Marker result saying a rule found the associated object to be fail-safe.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    public sealed class IsFailSafeResult : BaseResult
    {
        public IsFailSafeResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
