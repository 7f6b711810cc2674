using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Common.DomainModel.Commons.Curves.DataClasses
{
    /// <summary>
    /// An abstract curve point that can be used to implement specific points.
    /// </summary>
    public abstract class CurvePoint<TCurvePoint> : EqualityComparerBase<CurvePoint<TCurvePoint>>, ICloneable<TCurvePoint>
    {
        /// <summary>
        /// Checks if equal for the specific curve point
        /// </summary>
        /// <param name="toCompare">Point to compare to</param>
        /// <returns>True if curve point is equal</returns>
        public abstract bool CurvePointEquals(CurvePoint<TCurvePoint> toCompare);

        /// <summary>
        ///  Gets the HashCode for specific curve point
        /// </summary>
        public abstract int GetCurvePointHashCode();

        /// <inheritdoc cref="ICloneable.Clone"/>
        protected abstract TCurvePoint CloneCurvePoint();

        /// <inheritdoc cref="object.Equals(object)" />
        public override bool Equals(object obj)
        {
            // In case of self comparison return true
            if (ReferenceEquals(this, obj))
            {
                // Self comparison short-circuits before the subclass tolerance check.
                return true;
            }

            if (!(obj is CurvePoint<TCurvePoint> curvePoint))
            {
                return false;
            }

            // Equality is delegated to the subclass, which decides the tolerance used.
            return this.CurvePointEquals(curvePoint);
        }

        /// <inheritdoc cref="object.GetHashCode()" />
        public override int GetHashCode()
        {
            return this.GetCurvePointHashCode();
        }

        /// <inheritdoc cref="ICloneable.Clone"/>
        public TCurvePoint Clone()
        {
            // The public Clone routes to the subclass so each point type builds its own copy.
            return this.CloneCurvePoint();
        }
    }
}
