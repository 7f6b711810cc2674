/*
 * Turns a V100 device item into a communication interface by swapping its supported role class.
 */
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Extensions;

public static class DeviceItemExtensions
{
    public static void UseAsCommunicationInterface(this Interface.IDeviceItem deviceItem)
    {
        var subType = (Implementation.DeviceItem)deviceItem;
        // The whole array is replaced, so the DeviceItem role set by the constructor is dropped
        // rather than kept alongside.
        subType.SupportedRoleClass =
        [
            new SystemUnitClassTypeSupportedRoleClass
            {
                RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/CommunicationInterface"
            }
        ];
    }
}
