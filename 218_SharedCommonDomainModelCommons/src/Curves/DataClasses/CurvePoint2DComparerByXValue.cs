using System.Collections.Generic;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons.Curves.DataClasses
{
    /// <summary>
    /// Comparer to compare two <see cref="CurvePoint2D"/> instances by their X value.
    /// </summary>
    public class CurvePoint2DComparerByXValue : IComparer<CurvePoint2D>
    {
        /// <summary>
        /// Compare two <see cref="CurvePoint2D"/> instances by their X value.
        /// </summary>
        /// <param name="x">First <see cref="CurvePoint2D"/> instance</param>
        /// <param name="y">Second <see cref="CurvePoint2D"/> instance</param>
        /// <returns>0 if x equals y, -1 if x is smaller, 1 if x is greater</returns>
        public int Compare(CurvePoint2D x, CurvePoint2D y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            // Null sorts before any point.
            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Tolerant comparisons: X values within tolerance compare as 0, so sorting keeps no
            // order between them.
            if (Siemens.Sizer.Significance.Compare.Double.IsLower(x.X, y.X))
            {
                return -1;
            }

            return Siemens.Sizer.Significance.Compare.Double.IsGreater(x.X, y.X) ? 1 : 0;
        }
    }
}
