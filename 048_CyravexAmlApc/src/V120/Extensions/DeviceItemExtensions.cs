/*
 * Turns a V120 device item into a communication interface by overwriting its supported role
 * classes with a single reference to the communication interface role.
 */
using Cyravex.Aml.Apc.V120.Implementation;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V120.Extensions
{
    public static class DeviceItemExtensions
    {
        public static void UseAsCommunicationInterface(this IDeviceItem deviceItem)
        {
            // The cast fails for any other IDeviceItem implementation, and earlier role classes
            // are discarded rather than kept.
            var instance = (DeviceItem)deviceItem;
            instance.SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/CommunicationInterface"
                }
            ];
        }
    }
}
