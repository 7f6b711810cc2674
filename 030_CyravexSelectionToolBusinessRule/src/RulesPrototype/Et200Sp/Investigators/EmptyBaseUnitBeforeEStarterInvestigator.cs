/*
 * Maps each EmptyBaseUnitBeforeEStarterResult, one to one, to an info message that points at the
 * affected slot.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

public class EmptyBaseUnitBeforeEStarterInvestigator : IInvestigator
{
    /// <summary>
    /// Id just returns TextId, so the message id and its text key are always the same string.
    /// </summary>
    public static string Id => TextId;
    private const string TextId = "Rules.ET200SP.EmptyBaseUnitBeforeEStarterRule";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var beforeSeqElementsResults = results.Of<EmptyBaseUnitBeforeEStarterResult>();

        foreach (var r in beforeSeqElementsResults)
        {
            // The slot's SolutionSlot is the single involved object.
            yield return new Message(Id, TextId, r.AssociatedObject, MessageType.Info, new[] { r.AffectedSlot.SolutionSlot }, OldRuleId);
        }
    }

    public string? OldRuleId => null;
}
