/*
 * Same ordering as the default comparer, by name and then creation time, but both endpoints must
 * be non-null because their names are read directly.
 */
using System;
using System.Collections.Generic;
using Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.EndpointArrangement.SingleAxis.Comparers
{
    internal class SingleAxisDirectMeasuringSystemComparer : IComparer<DriveCliqEndpoint>
    {
        private static readonly CreationTimeComparer _creationTime = new();

        public int Compare(DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            if (!string.Equals(x.EndpointName, y.EndpointName))
            {
                // Character-by-character invariant-culture comparison, so "A10" sorts before "A2".
                return string.Compare(x.EndpointName, y.EndpointName, StringComparison.InvariantCulture);
            }

            return _creationTime.Compare(x, y);
        }
    }
}
