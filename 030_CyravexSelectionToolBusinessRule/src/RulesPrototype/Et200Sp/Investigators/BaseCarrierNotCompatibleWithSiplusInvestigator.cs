/*
 * Warns about each Siplus extreme result whose object belongs to a device that has base carriers
 * plugged. Devices with a positive base-carrier count are first collected by identity into a set.
 * Each Siplus result is then checked against that set, and one warning is yielded per match.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class BaseCarrierNotCompatibleWithSiplusInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.BaseCarrierNotCompatibleWithSiplusInvestigator";
    private const string TextId = "ET200_SP.BaseCarrierNotCompatibleWithSiplus";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var pluggedBCSCounter = results.Of<PluggedBaseCarriersCountResult>().Where(r => r.PluggedBaseCarriers > 0);
        var cSiplusExtremeResults = results.Of<SiplusExtremeResult>();
        // A set keyed by Identifiable gives constant-time lookups and merges duplicate count
        // results for the same device into one entry.
        var hasPluggedBCSObjects = pluggedBCSCounter.Select(r => r.Device.Identifiable).ToHashSet();
        foreach (var r in cSiplusExtremeResults)
        {
            if (hasPluggedBCSObjects.Contains(r.AssociatedObject.Identifiable))
            {
                yield return new Message(Id, TextId, r.AssociatedObject, MessageType.Warning);
            }
        }
    }
}
