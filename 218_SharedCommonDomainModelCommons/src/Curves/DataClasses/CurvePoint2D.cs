/*
 * Immutable point with X and Y that supports binary serialization through ISerializable.
 * GetObjectData writes the coordinates and the SerializationInfo constructor reads them back.
 * Equality compares each coordinate with Double.IsEqual rather than ==, both in the Equals
 * override and in the CurvePointEquals hook the base uses. Clone gives a new point with the same
 * coordinates.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons.Curves.DataClasses
{
    /// <summary>
    /// Represents a point in a curve (x and y value)
    /// </summary>
    [Serializable]
    [DebuggerDisplay("X={X}; Y={Y}")]
    public class CurvePoint2D : CurvePoint<CurvePoint2D>, ISerializable
    {
        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="x">X value in curve</param>
        /// <param name="y">Y value in curve</param>
        public CurvePoint2D(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Deserializing constructor
        /// </summary>
        public CurvePoint2D(SerializationInfo info, StreamingContext context)
        {
            // Rejects a null info before any entry is read, both here and in GetObjectData.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // Walks every stored entry and assigns only those named X or Y, ignoring any other
            // name. A coordinate with no entry keeps its default of 0.0, so info holding only X =
            // 2.5 gives the point (2.5, 0).
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;

                switch (entry.Name)
                {
                    case nameof(this.X):
                        this.X = (double)info.GetValue(nameof(this.X), typeof(double));

                        break;
                    case nameof(this.Y):
                        this.Y = (double)info.GetValue(nameof(this.Y), typeof(double));

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Serializes the current instance.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // The keys are the property names through nameof, and they match the cases the
            // deserializing constructor switches on. Renaming X or Y changes the keys, so data
            // stored under the old names would no longer be read.
            info.AddValue(nameof(this.X), this.X, this.X.GetType());
            info.AddValue(nameof(this.Y), this.Y, this.Y.GetType());
        }

        /// <summary>
        /// Gets x value.
        /// </summary>
        public double X { get; }

        /// <summary>
        /// Gets y value.
        /// </summary>
        public double Y { get; }

        /// <inheritdoc cref="object.Equals(object)" />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is CurvePoint2D c))
            {
                return false;
            }

            // This override replaces the base Equals, so comparisons through object.Equals never
            // reach CurvePointEquals, although both apply the same two coordinate checks.
            if (!Double.IsEqual(this.X, c.X))
            {
                return false;
            }

            if (!Double.IsEqual(this.Y, c.Y))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="object.GetHashCode()" />
        public override int GetHashCode()
        {
            // The hash is the sum of the coordinate hashes, so swapped points such as (1, 2) and
            // (2, 1) share a hash while still comparing unequal.
            int hash = 0;

            hash += this.X.GetHashCode();
            hash += this.Y.GetHashCode();

            return hash;
        }

        /// <inheritdoc/>
        public override bool CurvePointEquals(CurvePoint<CurvePoint2D> toCompare)
        {
            if (toCompare == null)
            {
                return false;
            }

            // Any other CurvePoint<CurvePoint2D> subtype fails this cast and is reported unequal.
            if ((toCompare as CurvePoint2D) is not CurvePoint2D c)
            {
                return false;
            }

            if (!Double.IsEqual(this.X, c.X))
            {
                return false;
            }

            if (!Double.IsEqual(this.Y, c.Y))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override int GetCurvePointHashCode()
        {
            // Uses the same sum as GetHashCode, so both hash paths agree for a given point.
            return this.X.GetHashCode() + this.Y.GetHashCode();
        }

        /// <inheritdoc cref="ICloneable.Clone"/>
        protected override CurvePoint2D CloneCurvePoint() => new CurvePoint2D(this.X, this.Y);
    }
}
