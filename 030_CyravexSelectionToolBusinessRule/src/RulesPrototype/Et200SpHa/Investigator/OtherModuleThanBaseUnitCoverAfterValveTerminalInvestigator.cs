/*
 * Turns every result of the base-unit-cover-after-valve-terminal type into an error message. This
 * investigator does no checking of its own and only reports results that are already present.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

internal sealed class OtherModuleThanBaseUnitCoverAfterValveTerminalInvestigator : IInvestigator
{
    private const string Id = "Et200SpHa.OtherModuleThanBaseUnitCoverAfterValveTerminalInvestigator";
    private const string TextId = "Et200SpHa.OtherModuleThanBaseUnitCoverAfterValveTerminalInvestigator";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // No In<IEt200SpHaDevice>() filter is applied, so every result of this type in the list is
        // reported.
        return results.OfType<OtherModuleThanBaseUnitCoverAfterValveTerminalResult>()
                      .Select(valveTerminalResult => new Message(Id, TextId, valveTerminalResult.AssociatedObject,
                                                                 MessageType.Error));
    }
}
