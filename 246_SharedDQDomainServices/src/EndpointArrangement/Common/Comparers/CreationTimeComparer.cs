using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.EndpointArrangement.Common.Comparers
{
    /// <summary>
    /// Orders endpoints by creation time, older first; a null endpoint sorts first.
    /// </summary>
    internal class CreationTimeComparer : IComparer<DriveCliqEndpoint>
    {
        public int Compare(DriveCliqEndpoint x, DriveCliqEndpoint y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            return x.CreationTime.CompareTo(y.CreationTime);
        }
    }
}
