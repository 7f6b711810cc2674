/*
 * Turns each IoControllerNotFailsafeResult into a warning on the IO device, with the device name
 * as the message argument. The same string serves as message id and text id, and there is no old
 * rule id.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Investigators;

internal class IoControllerNotFailsafeInvestigator : IInvestigator
{
    private const string Id = "Network.IoControllerNotFailsafe";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Lazy: no message is built until the caller enumerates the sequence.
        return results.Of<IoControllerNotFailsafeResult>().Select(ToMessage);
    }

    private static Message ToMessage(IoControllerNotFailsafeResult result)
    {
        return new Message(Id, Id, result.IoDevice, MessageType.Warning, [result.IoDevice.Name], null, null, true);
    }
}
