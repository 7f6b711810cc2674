/*
 * Compares a device type with a device by DeviceTypeId, and looks up a device name in a graph by
 * id, giving null for a null graph or when no device matches.
 */
using Cyravex.Plugin;


namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    /// <summary>
    ///     Extension methods for device types and graphs.
    /// </summary>
    public static class DeviceExtensions
    {
        public static bool IsThisDeviceType(this DeviceType deviceType, IReadOnlyDevice device)
        {
            ArgumentValidator.AssertNotNull(() => deviceType);
            ArgumentValidator.AssertNotNull(() => device);

            return deviceType.DeviceTypeId == device.DeviceType.DeviceTypeId;
        }

        public static string? GetDeviceName(this IReadOnlyGraph graph, string? graphId)
        {
            if (graph == null)
            {
                return null;
            }

            // The null-forgiving operator only quiets the compiler; a null graphId reaches
            // GetDevice unchanged.
            return graph.GetDevice(graphId!)?.GetName();
        }
    }
}
