/*
 * Data-free result whose type marks the finding. Its constructor accepts only an IEt200MpDevice,
 * which becomes the associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class AutoCorrectedActiveBackplaneBusSlotsResult(IEt200MpDevice associatedObject) : IResult
    {
        public IBusinessObject AssociatedObject { get; } = associatedObject;
    }
}
