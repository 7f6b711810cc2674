/*
 * Maps each WrongIoLinkPortResult to a warning on the same object, with no message arguments and
 * no old rule id.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators;

internal class IoLinkPortInvestigator : IInvestigator
{
    /// <summary>
    /// Unlike the Et200Sp investigators, this id carries no device-type prefix.
    /// </summary>
    public static string Id => "IoLinkPort";
    private const string TextId = "IoLink.WrongIoLinkPortRule";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        foreach (var wrongIoLinkPortResult in results.Of<WrongIoLinkPortResult>())
        {
            yield return new Message(Id, TextId, wrongIoLinkPortResult.AssociatedObject, MessageType.Warning);
        }
    }
}
