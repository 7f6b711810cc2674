using System;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Concrete device comparer for 3VA controller.
    /// </summary>
    public class ResultComparer3VA : BaseDeviceFilterResultComparer
    {
        /// <summary>
        /// Compares the effect of the mlfb.
        /// </summary>
        /// <param name="x">First object to compare.</param>
        /// <param name="y">Second object to compare.</param>
        /// <returns>
        /// A signed integer that indicates the relative values of <paramref name="x" /> and <paramref name="y" />.
        /// </returns>
        public override int Compare(string x, string y)
        {
            ArgumentNullException.ThrowIfNull(x);
            ArgumentNullException.ThrowIfNull(y);

            // Sorts by rated current, highest first. Equal ratings fall back to the base comparer.
            var ratedCurrentX = m_DeviceData3VA.GetRatedCurrent(x);
            var ratedCurrentY = m_DeviceData3VA.GetRatedCurrent(y);

            // 1st criterion: Rated current
            var comparison = 0;
            if (ratedCurrentY > ratedCurrentX)
            {
                comparison = 1;
            }
            else if (ratedCurrentY < ratedCurrentX)
            {
                comparison = -1;
            }

            // 2nd criterion: Compare the Base class results.
            if (comparison == 0)
            {
                comparison = base.Compare(x, y);
            }

            return comparison;
        }

        private static readonly DeviceData3VA m_DeviceData3VA = new();
    }
}
