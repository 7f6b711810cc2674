/*
 * Maps each BasicIMIncompatibleWithEStarterModulesResult, one to one, to a warning message, with
 * no filtering here.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

public class BasicIMIncompatibleWithEStarterModulesInvestigator : IInvestigator
{
    public static string Id = "Rules.ET200SP.BasicIMIncompatibleWithEStarterModulesRule";
    private const string TextId = "Rules.ET200SP.BasicIMIncompatibleWithEStarterModulesRule";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var beforeSeqElementsResults = results.Of<BasicIMIncompatibleWithEStarterModulesResult>();

        foreach (var r in beforeSeqElementsResults)
        {
            // The affected slot's SolutionSlot is passed as the only involved object, so the
            // warning points at that specific slot and not only at the associated object. Messages
            // are yielded lazily as the caller enumerates.
            yield return new Message(Id, TextId, r.AssociatedObject, MessageType.Warning, new[] { r.AffectedSlot.SolutionSlot }, OldRuleId);
        }
    }

    public string? OldRuleId => null;
}
