/*
 * Immutable 3D curve point with X, Y and Z. It adds no Equals override, so equality arrives
 * through the base class's hooks and compares all three coordinates.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons.Curves.DataClasses
{
    public class CurvePoint3D : CurvePoint<CurvePoint3D>
    {
        public CurvePoint3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public override bool CurvePointEquals(CurvePoint<CurvePoint3D> toCompare)
        {
            if (toCompare == null)
            {
                return false;
            }

            // Only CurvePoint3D instances can be equal. Each of X, Y and Z must then pass
            // Double.IsEqual, checked in that order, and the first mismatch returns false.
            if (!(toCompare is CurvePoint3D c))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.X, c.X))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.Y, c.Y))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.Z, c.Z))
            {
                return false;
            }

            return true;
        }

        public override int GetCurvePointHashCode()
        {
            return this.X.GetHashCode() + this.Y.GetHashCode() + this.Z.GetHashCode();
        }

        /// <summary>
        /// Copies all three coordinates into a new instance.
        /// </summary>
        protected override CurvePoint3D CloneCurvePoint() => new CurvePoint3D(this.X, this.Y, this.Z);
    }
}
