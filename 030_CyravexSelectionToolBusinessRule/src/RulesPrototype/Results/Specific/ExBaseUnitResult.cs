/*
 * Result recording a slot position on an IEt200SpBaseDevice. The device is passed to the base
 * result as the associated object and also kept in the typed Device property.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ExBaseUnitResult(IEt200SpBaseDevice associatedObject, int slotPosition)
        : BaseResult(associatedObject)
    {
        public int SlotPosition { get; } = slotPosition;
        public IEt200SpBaseDevice Device { get; } = associatedObject;
    }
}
