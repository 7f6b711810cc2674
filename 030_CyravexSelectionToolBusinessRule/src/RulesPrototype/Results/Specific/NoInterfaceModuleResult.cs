/*
 * Marker result saying a rule found no interface module for the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class NoInterfaceModuleResult : BaseResult
    {
        public NoInterfaceModuleResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
