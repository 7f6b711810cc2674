using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers;

namespace Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120.Comparers
{
    /// <summary>
    /// Orders the endpoints of one group so that the group's main endpoint (rank 0) comes first;
    /// the rest follow by rank, device type, name and creation time.
    /// </summary>
    internal abstract class GroupItemComparerBase : IComparer<DriveCliqEndpoint>
    {
        private static readonly CreationTimeComparer CreationTime = new();

        protected abstract int GetRank(DriveCliqEndpoint endpoint);

        public int Compare(DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            var rankOrder = GetRank(x).CompareTo(GetRank(y));
            if (rankOrder != 0)
            {
                return rankOrder;
            }

            var typeOrder = x.EndpointDevice.GetDeviceType().CompareTo(y.EndpointDevice.GetDeviceType());
            if (typeOrder != 0)
            {
                return typeOrder;
            }

            if (!string.Equals(x.EndpointName, y.EndpointName))
            {
                return string.Compare(x.EndpointName, y.EndpointName, StringComparison.InvariantCulture);
            }

            return CreationTime.Compare(x, y);
        }
    }

    /// <summary>
    /// The line module leads its supply-module group.
    /// </summary>
    internal sealed class LineModuleGroupItemComparer : GroupItemComparerBase
    {
        protected override int GetRank(DriveCliqEndpoint endpoint) => endpoint.EndpointDevice.IsLineModule() ? 0 : 1;
    }

    /// <summary>
    /// The motor module or converter of the group's (master) axis leads the axis group, then other
    /// motor modules or converters, then the axis' other endpoints.
    /// </summary>
    internal sealed class AxisGroupItemComparer : GroupItemComparerBase
    {
        private readonly string _groupId;

        public AxisGroupItemComparer(string groupId)
        {
            _groupId = groupId;
        }

        protected override int GetRank(DriveCliqEndpoint endpoint)
        {
            if (!endpoint.EndpointDevice.IsMotorModuleOrFrequencyConverter())
            {
                return 2;
            }

            return endpoint.GroupingInfo?.GroupId == _groupId ? 0 : 1;
        }
    }
}
