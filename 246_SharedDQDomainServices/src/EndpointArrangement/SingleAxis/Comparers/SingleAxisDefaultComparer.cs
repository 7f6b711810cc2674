/*
 * Orders endpoints by name, falling back to creation time when names match. Null endpoints or
 * names are tolerated in the name step, where a null name sorts before any non-null one.
 */
using System;
using System.Collections.Generic;
using Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.EndpointArrangement.SingleAxis.Comparers
{
    internal class SingleAxisDefaultComparer : IComparer<DriveCliqEndpoint>
    {
        private static readonly CreationTimeComparer CreationTime = new();

        public int Compare(DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            // Ordinal equality decides whether names differ; the order itself is invariant-culture
            // and character by character, so "A10" precedes "A2".
            if (!string.Equals(x?.EndpointName, y?.EndpointName))
            {
                return string.Compare(x?.EndpointName, y?.EndpointName, StringComparison.InvariantCulture);
            }

            return CreationTime.Compare(x, y);
        }
    }
}
