/*
 * Reports an error for each ET 200MP device that has an active backplane with exactly 8 slots and
 * also has a SiplusExtremeResult. The two result kinds are filtered from the ET 200MP part of the
 * list and matched by their associated object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Investigators;

internal class ActiveBackplaneWithSiplusExtremeInvestigator : IInvestigator
{
    public string? OldRuleId => null;

    private const string Id = "ET200_MP.ActiveBackplaneSiplusExtremeRule";
    private const string TextId = "ET200_MP.ActiveBackplaneSiplusExtremeRule";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // In<IEt200MpDevice> keeps only ET 200MP results, so results from other device types are
        // never paired.
        var activeBackplaneResults = results.In<IEt200MpDevice>().OfType<ActiveBackplaneResult>();
        var siplusExtremeResults = results.In<IEt200MpDevice>().OfType<SiplusExtremeResult>();

        var messages = activeBackplaneResults
            .Where(HasSiplusExtreme(siplusExtremeResults))
            .Where(HasInvalidActiveBackplaneBusSlots())
            .Select(result => new Message(
                Id,
                TextId,
                result.AssociatedObject,
                MessageType.Error,
                OldRuleId));

        return messages;
    }

    private static Func<ActiveBackplaneResult, bool> HasSiplusExtreme(
        IEnumerable<SiplusExtremeResult> siplusExtremeResults)
    {
        // A match means both results name the same associated object, so the pairing happens per
        // device.
        return result => siplusExtremeResults.Any(x => x.AssociatedObject.Equals(result.AssociatedObject));
    }

    private static Func<ActiveBackplaneResult, bool> HasInvalidActiveBackplaneBusSlots()
    {
        // Only a count of exactly 8 is flagged. For example, 8 slots plus a SiplusExtremeResult
        // gives an error, while 6 slots gives none.
        return result => result.Slots == 8;
    }
}
