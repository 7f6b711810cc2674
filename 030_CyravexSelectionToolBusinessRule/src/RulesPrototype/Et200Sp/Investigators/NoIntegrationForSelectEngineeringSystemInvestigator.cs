/*
 * Turns each IncompatibleWithEngineeringSystemResult into an info message. Its text depends on
 * whether the module belongs to the ExModule article group. Ex modules get their own text plus a
 * hyperlink article text as a second argument. All other modules get the plain text with only the
 * module value.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.Business.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class NoIntegrationForSelectEngineeringSystemInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.NoIntegrationForSelectEngineeringSystemInvestigator";
    private const string NonExModuleTextId = "ET200_SP.NoIntegrationForSelectEngineeringSystemRule";
    private const string ExModuleTextId = "ET200_SP.NoIntegrationForSelectEngineeringSystemInvestigator";
    /// <summary>
    /// Created once and shared by every ex-module message as its hyperlink argument.
    /// </summary>
    private static readonly TextId HyperlinkTextId =
        new("ExModuleEngineeringSystemHyperlink", TextTypes.Article);

    public string? OldRuleId => null;

    /// <inheritdoc />
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results) =>
        results.OfType<IncompatibleWithEngineeringSystemResult>().Select(CreateMessage);

    private Message CreateMessage(IncompatibleWithEngineeringSystemResult result)
    {
        return result.Module.IsMemberOfArticleGroup("ExModule")
                   ? new Message(Id, ExModuleTextId, result.AssociatedObject, MessageType.Info,
                         new object[] { result.Module.ForInvolvedObjects(), HyperlinkTextId }, OldRuleId)
                   : new Message(Id, NonExModuleTextId, result.AssociatedObject, MessageType.Info,
                         new[] { result.Module.ForInvolvedObjects() }, OldRuleId);
    }
}
