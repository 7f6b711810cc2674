/*
 * Marker result saying a rule found a motion-control condition for the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class MotionControlResult : BaseResult
    {
        public MotionControlResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
