/*
 * Turns each IclModulePluggedResult found among IS7LogoDevice results into an info message on that
 * result's associated object. The single Id serves as both rule id and text id, and OldRuleId is
 * always null.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo.Investigators
{
    internal class IclModulePluggedInvestigator : IInvestigator
    {
        private const string Id = "S7_LOGO8.IclModulePluggedInfoRule";

        public string? OldRuleId { get; } = null;

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results) =>
            results.In<IS7LogoDevice>().Of<IclModulePluggedResult>()
                .Select(result => new Message(Id, Id, result.AssociatedObject, MessageType.Info, OldRuleId));
    }
}
