/*
 * Concrete 3D curve whose points carry a Z value next to X and Y. This is the type Curve3D
 * searches for derating factors and limits. Equality and hashing go through the generic base, and
 * Clone copies the point list.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Common.DomainModel.Commons.Curves.DataClasses
{
    /// <summary>
    /// Class for storing and retrieving 3DCurveData.
    /// </summary>
    public sealed class CurveData3D : CurveData<CurvePoint3D, CurveData3D>
    {
        /// <summary>
        /// C'tor
        /// </summary>
        public CurveData3D()
            : base(null)
        {
        }

        /// <summary>
        /// C'tor 
        /// </summary>
        public CurveData3D(IReadOnlyList<CurvePoint3D> curvePoints)
            : base(curvePoints)
        {
        }

        private bool Equals(CurveData3D other)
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

            // Only a CurveData3D passes. The base then requires equal counts and, index by index,
            // points that are equal in X, Y and Z.
            return obj is CurveData3D curveData && this.Equals(curveData);
        }

        /// <inheritdoc cref="object.GetHashCode()" />
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <inheritdoc cref="ICloneable.Clone"/>
        public override CurveData3D Clone()
        {
            // Builds a fresh List from the cloned points, so adding to or replacing the copy's
            // list never touches this instance. A null list stays null.
            return new CurveData3D(this.CurvePoints?.CloneEnumerable().ToList());
        }
    }
}
