/*
 * Turns each NotExistsRackResult for a rack-based Scalance device into a hint message attached to
 * that device, passing the constant Id for both identifier arguments; no such results yields no
 * messages.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack.Investigators;

internal class SwitchWithoutRackInvestigator : IInvestigator
{
    private const string Id = "Scalance.SwitchWithoutRack";

    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results
            .Of<NotExistsRackResult<IScalanceWithRackDevice>>()
            .Select(r => new Message(Id, Id, r.AssociatedObject, MessageType.Hint));
    }
}
