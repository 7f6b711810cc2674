/*
 * Raises a special hint for each IS71500Device active backplane result that meets two conditions:
 * its associated object also has a SiplusExtremeResult, and its slot count is exactly 8. Both
 * result sets come from the same result list.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500.Investigators
{
    internal class ActiveBackplaneWithSiplusExtremeInvestigator : IInvestigator
    {
        private const string Id = "ET200_MP.ActiveBackplaneSiplusExtremeRule";

        private const string TextId = "ET200_MP.ActiveBackplaneSiplusExtremeRule";

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            IEnumerable<ActiveBackplaneResult> activeBackplaneBuses = results.In<IS71500Device>().OfType<ActiveBackplaneResult>();
            IEnumerable<SiplusExtremeResult> siplusExtremeResults = results.In<IS71500Device>().OfType<SiplusExtremeResult>();
            // The query is lazy. Nothing runs until the messages are enumerated, and the Siplus
            // results are scanned again for each active backplane result.
            return activeBackplaneBuses
                .Where(HasSiplusExtreme(siplusExtremeResults))
                .Where(HasInvalidActiveBackplaneBusSlots())
                .Select(result => new Message(Id, TextId, result.AssociatedObject, MessageType.SpecialHint, OldRuleId));
        }

        public string? OldRuleId { get; } = null;

        /// <summary>
        /// Pairs results through Equals on their associated objects, so matching follows each
        /// business object's own equality rule rather than reference identity.
        /// </summary>
        private static Func<ActiveBackplaneResult, bool> HasSiplusExtreme(
            IEnumerable<SiplusExtremeResult> siplusExtremeResults) =>
            result => siplusExtremeResults.Any(x => x.AssociatedObject.Equals(result.AssociatedObject));

        /// <summary>
        /// For example, a matched result with Slots 8 produces a hint, while one with Slots 4
        /// produces none.
        /// </summary>
        private static Func<ActiveBackplaneResult, bool> HasInvalidActiveBackplaneBusSlots() =>
            result => result.Slots == 8;
    }
}
