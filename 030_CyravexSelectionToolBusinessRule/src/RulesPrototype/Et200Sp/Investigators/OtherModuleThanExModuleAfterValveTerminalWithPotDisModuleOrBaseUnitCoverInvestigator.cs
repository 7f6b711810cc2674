/*
 * Maps every OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverResult to one
 * warning on its associated object, with identical id and text id strings. No filtering happens
 * here, so each result of that type found in the list becomes a message. Select is deferred until
 * the caller enumerates.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal sealed class OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverInvestigator";
    private const string TextId = "ET200_SP.OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverInvestigator";
    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results
            .OfType<OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverResult>()
            .Select(valveTerminalResult => new Message(Id, TextId, valveTerminalResult.AssociatedObject, MessageType.Warning));
    }
}
