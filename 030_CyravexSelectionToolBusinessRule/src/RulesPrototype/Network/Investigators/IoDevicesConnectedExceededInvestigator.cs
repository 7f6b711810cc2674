/*
 * Maps each IoDevicesConnectedExceededResult to an error message. The controller's device name and
 * its maximum connected device count are the message arguments. The old rule's full type name
 * serves as both the text id and the old rule id.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network.Investigators;

internal class IoDevicesConnectedExceededInvestigator : IInvestigator
{
    private const string Id = "Network.IoDevicesConnectedExceeded";
    public string? OldRuleId => typeof(Business.Rules.Networks.Ethernet.MaxIoDeviceCountExceededRule).FullName;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results.Of<IoDevicesConnectedExceededResult>()
            .Select(ToMessage);
    }
    
    /// <summary>
    /// This is an instance method rather than a static one because it reads the OldRuleId property.
    /// </summary>
    private Message ToMessage(IoDevicesConnectedExceededResult result)
    {
        return new Message(
            Id,
            OldRuleId!,
            result.AssociatedObject,
            MessageType.Error,
            [result.DeviceName, result.MaxConnectedDevices],
            OldRuleId);
    }
}
