/*
 * Emits one warning per IncompatibleCableBetweenIlmAndIlmResult, attached to that result's
 * associated object. No cable check is made here.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class IncompatibleCableBetweenIlmAndIlmInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.IncompatibleCableBetweenIlmAndIlmInvestigator";
    private const string TextId = "ET200_SP.IncompatibleCableBetweenIlmAndIlmInvestigator";

    public string? OldRuleId => null;

    /// <summary>
    /// The mapping is lazy and one to one, so no results give no messages, and repeated results
    /// give repeated warnings.
    /// </summary>
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results) =>
        results.OfType<IncompatibleCableBetweenIlmAndIlmResult>().Select(ilmResult =>
            new Message(Id, TextId, ilmResult.AssociatedObject, MessageType.Warning));
}
