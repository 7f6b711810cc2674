/*
 * Turns each SelectiveHedgingExceededResult in the result list into one warning message, so a list
 * without such results yields no messages.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt.Investigators;

class SelectiveHedgingExceededInvestigator : IInvestigator
{
    private const string Id = "Dc24Volt.SelectiveHedgingExceeded";
    public string OldRuleId => "Cyravex.SelectionTool.Business.Rules.Dc24Volt.SelectiveHedgingExceededByOutputCurrentRule";

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results.Of<SelectiveHedgingExceededResult>().Select(ToMessage);
    }

    private Message ToMessage(SelectiveHedgingExceededResult result)
    {
        // Parameters are positional: the provider's article first, then its maximum output
        // current.
        object[] parameter = [result.Circuit.Provider.Article, result.Circuit.Provider.CurrentMax];
        // OldRuleId is passed both as the second argument and as the last one.
        return new Message(Id, OldRuleId, result.AssociatedObject, MessageType.Warning, parameter, OldRuleId);
    }
}
