/*
 * Emits an info message for each AutoCorrectedActiveBackplaneBusSlotsResult, telling the user that
 * a device's active backplane bus slots were changed automatically.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Investigators;

internal class AutoCorrectedActiveBackplaneBusSlotsInvestigator : IInvestigator
{
    public string? OldRuleId => null;

    private const string Id = "ET200_MP.AutoCorrectedActiveBackplaneBusRule";
    private const string TextId = "ET200_MP.AutoCorrectedActiveBackplaneBusRule";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Unlike the other ET 200MP investigators, this one has no In<IEt200MpDevice> filter, so
        // it matches this result type from any device.
        var autoCorrectedResults = results.OfType<AutoCorrectedActiveBackplaneBusSlotsResult>();

        foreach (var result in autoCorrectedResults)
        {
            yield return new Message(
                Id,
                TextId,
                result.AssociatedObject,
                MessageType.Info,
                OldRuleId);
        }
    }
}
