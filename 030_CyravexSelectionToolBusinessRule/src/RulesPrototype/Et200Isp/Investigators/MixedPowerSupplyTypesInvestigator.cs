/*
 * Turns each MixedPowerSupplyTypesResult into an error message. The message carries the rack's two
 * power supply slots, which MixedPowerSupplyTypesRectifier later uses to repair the rack.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Investigators;

internal class MixedPowerSupplyTypesInvestigator : IInvestigator
{
    public string? OldRuleId => null;

    /// <summary>
    /// MixedPowerSupplyTypesRectifier returns this value as its MessageId, which links that
    /// rectifier to these messages.
    /// </summary>
    public const string Id = "ET200iSP.MixedPowerSupplyTypes";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        foreach (var result in results.Of<MixedPowerSupplyTypesResult>())
        {
            yield return CreateMessage(result);
        }
    }

    private Message CreateMessage(MixedPowerSupplyTypesResult mixedPowerSupplyTypes)
    {
        // Id is used as both the message id and the text id. The slots are listed left first, and
        // the rectifier relies on that order when it reads index 0 and 1.
        return new Message(
            Id,
            Id,
            mixedPowerSupplyTypes.AssociatedObject,
            MessageType.Error,
            new[] { mixedPowerSupplyTypes.LeftSlot.SolutionSlot, mixedPowerSupplyTypes.RightSlot.SolutionSlot },
            OldRuleId,
            mixedPowerSupplyTypes.AssociatedObject,
            false);
    }
}
