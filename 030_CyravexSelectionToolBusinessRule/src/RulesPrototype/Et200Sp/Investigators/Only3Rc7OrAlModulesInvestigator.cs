/*
 * Turns each Only3Rc7OrAlModulesResult in the result list into a warning on that result's
 * associated object, using one string as both message id and text id. Select is deferred, so
 * messages are built only when the caller enumerates them.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class Only3Rc7OrAlModulesInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.Only3Rc7OrAlModulesInvestigator";
    private const string TextId = "ET200_SP.Only3Rc7OrAlModulesInvestigator";
    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results
            .OfType<Only3Rc7OrAlModulesResult>()
            .Select(only3Rc7OrAlModulesResult => new Message(Id, TextId, only3Rc7OrAlModulesResult.AssociatedObject, MessageType.Warning));
    }
}
