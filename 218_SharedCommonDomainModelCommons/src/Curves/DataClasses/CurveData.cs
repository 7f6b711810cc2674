using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Common.DomainModel.Commons.Curves.DataClasses
{
    /// <summary>
    /// An abstract curve data that can be used as base class for 2d or 3d curve data for example.
    /// </summary>
    public abstract class CurveData<TCurvePoint, TCurveData> : EqualityComparerBase<CurveData<TCurvePoint, TCurveData>>, ICloneable<TCurveData> where TCurvePoint : ICloneable<TCurvePoint>
    {
        /// <summary>
        /// Base constructor to guarantee the curvepoints in a list and make this class more generic
        /// </summary>
        protected CurveData(IReadOnlyList<TCurvePoint> curvePoints)
        {
            // The list is stored as given, not copied; it may be null.
            this.CurvePoints = curvePoints;
        }

        /// <summary>
        /// Gets readonly point collection for this data
        /// </summary>
        [ExpectedSize(50, "Should be enough for points of a motor-curve")]
        public IReadOnlyList<TCurvePoint> CurvePoints { get; }

        /// <inheritdoc cref="object.Equals(object)" />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Matches any curve data with the same type arguments; the sealed subclasses narrow
            // this to their own type.
            if (!(obj is CurveData<TCurvePoint, TCurveData> curveData))
            {
                return false;
            }

            // Two null lists are equal; one null and one not are unequal.
            if (this.CurvePoints == null || curveData.CurvePoints == null)
            {
                if (this.CurvePoints != null || curveData.CurvePoints != null)
                {
                    return false;
                }
            }
            else
            {
                if (this.CurvePoints.Count != curveData.CurvePoints.Count)
                {
                    return false;
                }

                // Order matters: the same points in a different order are not equal.
                for (var i = 0; i < this.CurvePoints.Count; i++)
                {
                    if (!this.CurvePoints[i].Equals(curveData.CurvePoints[i]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <inheritdoc cref="object.GetHashCode()" />
        public override int GetHashCode()
        {
            // Unlike Equals, this does not guard against a null point list.
            return this.CurvePoints.GetEnumerableHashCode();
        }

        /// <inheritdoc cref="ICloneable.Clone"/>
        public abstract TCurveData Clone();
    }
}
