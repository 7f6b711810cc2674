/*
 * Maps every OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalResult to one warning on
 * its associated object, with the same string as message id and text id. Nothing is filtered, so
 * the count of messages equals the count of such results, and Select is deferred until
 * enumeration.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal sealed class OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalInvestigator : IInvestigator
{
        public string OldRuleId => null;
    private const string Id = "ET200_SP.OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalInvestigator";
    private const string TextId = "ET200_SP.OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalInvestigator";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results
            .OfType<OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalResult>()
            .Select(valveTerminalResult => new Message(Id, TextId, valveTerminalResult.AssociatedObject, MessageType.Warning));
    }
}
