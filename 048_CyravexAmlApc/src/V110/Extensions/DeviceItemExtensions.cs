/*
 * Gives a V110 device item the CommunicationInterface role class by replacing its whole
 * supported-role array.
 */
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V110.Extensions;

public static class DeviceItemExtensions
{
    public static void UseAsCommunicationInterface(this Interface.IDeviceItem deviceItem)
    {
        // Only the V110 DeviceItem implementation passes this cast; any other IDeviceItem throws
        // InvalidCastException.
        var subType = (Implementation.DeviceItem)deviceItem;
        subType.SupportedRoleClass =
        [
            new SystemUnitClassTypeSupportedRoleClass()
            {
                RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/CommunicationInterface"
            }
        ];
    }
}
