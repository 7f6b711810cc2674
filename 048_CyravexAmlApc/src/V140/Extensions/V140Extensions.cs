using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Implementation;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V140.Extensions;

/// <summary>
/// The casts require V140 implementation objects; other implementations throw InvalidCastException.
/// </summary>
public static class CommunicationInterfaceExtensions
{
    /// <summary>
    /// Replaces the LogicalEndpoint of the communication interface.
    /// </summary>
    /// <param name="communicationInterface"></param>
    /// <param name="endpoint"></param>
    public static void ReplaceLogicalEndpoint(this ICommunicationInterface communicationInterface, 
        ILogicalEndpoint endpoint)
    {
        ((CommunicationInterface)communicationInterface).ExternalInterface = [(InterfaceClassType)endpoint];
    }
}

public static class DeviceItemExtensions
{
    /// <summary>
    /// Marks the device item as communication interface.
    /// </summary>
    /// <param name="deviceItem"></param>
    public static void UseAsCommunicationInterface(this IDeviceItem deviceItem)
    {
        ((DeviceItem)deviceItem).SupportedRoleClass =
        [
            new SystemUnitClassTypeSupportedRoleClass
            {
                RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/CommunicationInterface"
            }
        ];
    }
}
