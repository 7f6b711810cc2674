/*
 * Marker result saying a rule found the technology CPU not compatible for the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class TechnologyCpuNotCompatibleResult : BaseResult
    {
        public TechnologyCpuNotCompatibleResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
