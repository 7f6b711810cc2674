/*
 * Marker result saying a rule applies to a SIPLUS extreme device, stored as the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class SiplusExtremeResult : IResult
    {
        public SiplusExtremeResult(ISiplusExtremeDevice associatedObject)
        {
            AssociatedObject = associatedObject;
        }

        public IBusinessObject AssociatedObject { get; }
    }
}
