/*
 * Converts each result of the ex-module-after-valve-terminal-with-base-unit-cover type into an
 * error on that result's associated object. The violation itself is decided where those results
 * are produced.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

internal sealed class OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverInvestigator : IInvestigator
{
    private const string Id =
        "Et200SpHa.OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverInvestigator";

    private const string TextId =
        "Et200SpHa.OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverInvestigator";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Unlike the load-group rules, this selects by type over the whole result list, with no
        // device filter.
        return results.OfType<OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverResult>()
                      .Select(valveTerminalResult => new Message(Id, TextId, valveTerminalResult.AssociatedObject,
                                                                 MessageType.Error));
    }
}
