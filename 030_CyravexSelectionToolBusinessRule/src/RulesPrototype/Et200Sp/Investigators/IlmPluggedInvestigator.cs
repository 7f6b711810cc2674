/*
 * Emits one hint per IlmPluggedResult, attached to that result's associated object, with no
 * filtering or deduplication.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class IlmPluggedInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.IlmPluggedInvestigator";
    private const string TextId = "ET200_SP.IlmPluggedInvestigator";

    public string? OldRuleId => null;

    /// <summary>
    /// Select is lazy, so messages are built only as the caller enumerates them. An empty result
    /// list yields none.
    /// </summary>
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results) =>
        results.OfType<IlmPluggedResult>().Select(ilmResult =>
            new Message(Id, TextId, ilmResult.AssociatedObject, MessageType.Hint));
}
