/*
 * Marker result saying a rule found an accessory missing for the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class MissingAccessoryResult : BaseResult
    {
        public MissingAccessoryResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
