/*
 * Marker result saying a rule found a wrong IO-Link port on the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class WrongIoLinkPortResult : BaseResult
    {
        public WrongIoLinkPortResult(IBusinessObject associatedObject) : base(associatedObject)
        {
        }
    }
}
