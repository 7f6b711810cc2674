/*
 * Marker result, with no data beyond the associated object, saying a rule found an ICL module
 * plugged.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class IclModulePluggedResult : BaseResult
    {
        public IclModulePluggedResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
