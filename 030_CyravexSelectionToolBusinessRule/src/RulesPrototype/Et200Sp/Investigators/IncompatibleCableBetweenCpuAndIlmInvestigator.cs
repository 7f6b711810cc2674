/*
 * Emits one warning per IncompatibleCableBetweenCpuAndIlmResult, attached to that result's
 * associated object. No compatibility check is made here.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class IncompatibleCableBetweenCpuAndIlmInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.IncompatibleCableBetweenCpuAndIlmInvestigator";
    private const string TextId = "ET200_SP.IncompatibleCableBetweenCpuAndIlmInvestigator";

    public string? OldRuleId => null;

    /// <summary>
    /// Each result becomes a message lazily as the caller enumerates, and OldRuleId stays null.
    /// </summary>
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results) =>
        results.OfType<IncompatibleCableBetweenCpuAndIlmResult>().Select(ilmResult =>
            new Message(Id, TextId, ilmResult.AssociatedObject, MessageType.Warning));
}
