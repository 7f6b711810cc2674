/*
 * Reports an information message for each NoInterfaceModuleResult recorded against an ET200BL
 * device, one per result, with the text id used as the message id too.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Investigators;
/// <summary>
/// Identifies ET200BL devices that require an interface module but do not have one plugged in.
/// </summary>
internal sealed class NoInterfaceModuleInvestigator : IInvestigator
{
    private const string TextId = "ET200BL.NoInterfaceModule";
    /// <summary>
    /// Static, so the message id is readable without an instance.
    /// </summary>
    public static string Id => TextId;
    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Results attached to anything other than an ET200BL device are ignored, and with no
        // matching results nothing is yielded.
        var deviceResults = results.In<IEt200BlDevice>().Of<NoInterfaceModuleResult>();

        foreach (NoInterfaceModuleResult deviceResult in deviceResults)
        {
            yield return new Message(Id, TextId, deviceResult.AssociatedObject, MessageType.Information);
        }
    }
}
