/*
 * Sorts hub endpoints by endpoint name with invariant-culture ordering. Only when the names are
 * equal does it fall back to the creation-time comparer, which all instances share.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers
{
    /// <summary>
    /// Orders hubs by name (consecutive hub names), then by creation time.
    /// </summary>
    internal class HubComparer : IComparer<DriveCliqEndpoint>
    {
        private static readonly CreationTimeComparer CreationTime = new();

        public int Compare(DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            // A null endpoint or null name compares as a null string, which string.Compare places
            // before any name; two null names go on to the creation-time comparison.
            if (!string.Equals(x?.EndpointName, y?.EndpointName))
            {
                return string.Compare(x?.EndpointName, y?.EndpointName, StringComparison.InvariantCulture);
            }

            return CreationTime.Compare(x, y);
        }
    }
}
