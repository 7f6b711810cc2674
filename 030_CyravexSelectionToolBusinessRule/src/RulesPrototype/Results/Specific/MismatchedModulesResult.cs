/*
 * Marker result saying a rule found mismatched modules on the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class MismatchedModulesResult : BaseResult
    {
        public MismatchedModulesResult(IBusinessObject associatedObject) : base(associatedObject) {}
    }
}
