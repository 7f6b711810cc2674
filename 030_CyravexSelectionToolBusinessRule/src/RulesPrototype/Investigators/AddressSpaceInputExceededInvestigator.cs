/*
 * Turns every AddressSpaceInputExceededResult in the result list into a warning message for that
 * result's object. The measured address space and its maximum are passed as message arguments. The
 * message is linked to the old ET200_SP rule by that rule's full type name.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators;

internal class AddressSpaceInputExceededInvestigator : IInvestigator
{
    public static string Id => $"{Et200Sp.Et200SpBase.DeviceTypeId}.{TextId}";
    private const string TextId = "AddressSpaceInputExceeded";

    public string OldRuleId => typeof(Rules.ET200_SP.AddressSpaceInputExceededRule).FullName;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        foreach (var result in results.Of<AddressSpaceInputExceededResult>())
        {
            // Arguments go in a fixed order: the address space first, then its maximum.
            yield return new Message(Id, TextId, result.AssociatedObject, MessageType.Warning,
                [result.AddressSpace, result.MaxAddressSpace], OldRuleId);
        }
    }
}
