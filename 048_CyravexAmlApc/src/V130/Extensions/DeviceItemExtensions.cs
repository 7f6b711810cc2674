/*
 * Makes a V130 device item act as a communication interface by overwriting its supported role
 * classes with a single CommunicationInterface role. Any earlier role classes are dropped, and an
 * argument that is not a DeviceItem makes the cast throw.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Implementation;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Extensions;

public static class DeviceItemExtensions
{
    public static void UseAsCommunicationInterface(this IDeviceItem deviceItem)
    {
        ((DeviceItem)deviceItem).SupportedRoleClass = new[]
        {
            new SystemUnitClassTypeSupportedRoleClass
            {
                RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/CommunicationInterface"
            }
        };
    }
}
