/*
 * Reports a Sentron device whose rack has no slot, together with a slot count.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class RackWithoutSlotResult(ISentronDevice associatedObject, int slotCount) : BaseResult(associatedObject)
    {
        /// <summary>
        /// Taken directly from the primary constructor argument, with no check.
        /// </summary>
        public int SlotCount { get; } = slotCount;

        public ISentronDevice Device { get; } = associatedObject;
    }
}
