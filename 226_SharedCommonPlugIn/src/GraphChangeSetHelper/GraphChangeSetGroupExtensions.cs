// Change-set queries that 148's DC link rules call: the DC link groups created and the groups that lost a device of a type.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Shared.Common.PlugIn.GraphChangeSetHelper
{
    public static class GraphChangeSetGroupExtensions
    {
        public static IEnumerable<string> GetCreatedDcLinkIds(this GraphChangeSet changeSet)
        {
            string dcLinkGroupTypeId = Guids4Plugin.DcLinkGroupTypeId.ToString();
            return changeSet.CreatedGroups.Where(g => g.GetProperty("GroupTypeId") == dcLinkGroupTypeId).Select(g => g.Id);
        }

        /// <summary>(group id, device id) of each removed device of the type that sat in a group.</summary>
        public static IEnumerable<(string GroupId, string DeviceId)> GetGroupIdsWithRemovedDeviceIds(this GraphChangeSet changeSet, Guid sizerDeviceType)
        {
            string deviceTypeId = sizerDeviceType.ToString();
            return changeSet.RemovedDevices
                .Where(rd => rd.Group != null && rd.Device?.DeviceType.DeviceTypeId == deviceTypeId)
                .Select(rd => (rd.Group!.Id, rd.Device!.Id));
        }
    }
}
