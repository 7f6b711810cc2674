/*
 * Concrete 2D curve that stores a read-only list of CurvePoint2D in the generic base. It adds a
 * deep-copying Clone and narrows equality to CurveData2D, while the base does the point-by-point
 * comparison and the hashing.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Common.DomainModel.Commons.Curves.DataClasses
{
    /// <summary>
    /// Class for storing and retrieving 2DCurveData.
    /// </summary>
    public sealed class CurveData2D : CurveData<CurvePoint2D, CurveData2D>
    {
        /// <summary>
        /// C'tor
        /// </summary>
        public CurveData2D()
            : base(null)
        {
        }

        /// <summary>
        /// C'tor 
        /// </summary>
        public CurveData2D(IReadOnlyList<CurvePoint2D> curvePoints)
            : base(curvePoints)
        {
        }

        /// <inheritdoc cref="ICloneable.Clone"/>
        public override CurveData2D Clone()
        {
            // A null point list stays null because the null-conditional skips CloneEnumerable, so
            // the clone also has no points list.
            return new CurveData2D(this.CurvePoints?.CloneEnumerable().ToList());
        }

        private bool Equals(CurveData2D other)
        {
            return base.Equals(other);
        }

        /// <inheritdoc cref="object.Equals(object)" />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // After the type check, the base compares point counts and then each point in order.
            // So curves holding the same points in a different order are unequal.
            return obj is CurveData2D curveData && this.Equals(curveData);
        }

        /// <inheritdoc cref="object.GetHashCode()" />
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
