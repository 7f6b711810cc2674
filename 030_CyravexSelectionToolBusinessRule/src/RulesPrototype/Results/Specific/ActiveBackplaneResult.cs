/*
 * Result for an ISiplusExtremeDevice holding a slot count. The same device is exposed both as the
 * generic associated object and through the typed Device property. The investigator flags a count
 * of 8.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ActiveBackplaneResult(ISiplusExtremeDevice associatedObject, int slots) : IResult
    {
        public IBusinessObject AssociatedObject { get; } = associatedObject;
        public int Slots { get; } = slots;
        public ISiplusExtremeDevice Device { get; } = associatedObject;
    }
}
