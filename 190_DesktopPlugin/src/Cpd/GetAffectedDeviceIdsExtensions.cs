/*
 * Maps logical connections to the ids of the devices that own their target articles, limited to
 * line-side connections and one device type.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;

namespace Desktop.Plugin.Cpd
{
    internal static class GetAffectedDeviceIdsExtensions
    {
        public static IEnumerable<string> GetAffectedDeviceIds(this IEnumerable<ILogicalConnection> connections, string deviceTypeId)
        {
            // Targets that are not articles, or articles without a parent container or device,
            // drop out. Devices of another type are also excluded.
            var ids = connections
                .Where(c => c.ConnectionTypeId == LineSideDeviceConstants.LineSideConnectionId)
                .Select(c => c.Target)
                .OfType<IReadOnlyArticle>()
                .Select(x => x.GetParentContainer()?.GetDevice())
                .Where(device => device != null && device.DeviceType.DeviceTypeId == deviceTypeId)
                .Select(device => device!.Id);

            return ids ?? [];
        }
    }
}
