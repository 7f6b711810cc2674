using System;
using System.Numerics;
using System.Globalization;

namespace Siemens.Dalrilin.CableDimensioning
{
    /// <summary>
    /// Complex impedance.
    /// </summary>
    public sealed class Impedance : IEquatable<Impedance>
    {
        #region Consts

        /// <summary>
        /// Values are stored in ohms and scaled by this factor only for display, e.g. 0.0125 ohm is
        /// shown as 12.500 mOhm.
        /// </summary>
        private const int m_ConversionMilli = 1000;

        #endregion

        #region Auto properties

        /// <summary>
        /// Complex impedance with given real and imaginary component.
        /// </summary>
        /// <value>Impedance.</value>
        public Complex Z { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Ohmic resistance r.
        /// </summary>
        /// <value>Ohmic resistance r.</value>
        public double R
        {
            get { return this.Z.Real; }
            // Complex is immutable, so setting R builds a new value that keeps the current X; the
            // X setter likewise keeps R.
            set { this.Z = new Complex(value, this.Z.Imaginary); }
        }

        /// <summary>
        /// Reactance x.
        /// </summary>
        /// <value>Reactance x.</value>
        public double X
        {
            get { return this.Z.Imaginary; }
            set { this.Z = new Complex(this.Z.Real, value); }
        }

        /// <summary>
        /// Impedance magnitude.
        /// </summary>
        /// <value>Impedance magnitude.</value>
        public double Magnitude
        {
            // Derived from Z on every read, never stored: R=0.003 and X=0.004 give 0.005.
            get { return this.Z.Magnitude; }
        }
        #endregion

        #region c_tor

        /// <summary>
        /// Complex impedance with given resistance and reactance.
        /// </summary>
        /// <param name="r">Resistance.</param>
        /// <param name="x">Reactance.</param>
        public Impedance(double r, double x)
        {
            this.Z = new Complex(r, x);
        }

        /// <summary>
        /// Complex impedance with given re- and imaginary impedance.
        /// </summary>
        /// <param name="z">Impedance value.</param>
        public Impedance(Complex z)
        {
            this.Z = z;
        }

        /// <summary>
        /// Impedance for given impedance per meter and length.
        /// </summary>
        public Impedance(ImpedancePerMeter impedancePerMeter, int length)
        {
            if (impedancePerMeter == null)
                throw new ArgumentNullException("impedancePerMeter");

            // Both components scale with the length, e.g. per meter 0.0002 + 0.00008i times 50
            // gives 0.01 + 0.004i. A zero length gives a zero impedance, and a negative length is
            // not rejected.
            this.Z = impedancePerMeter.Z * length;
        }
        #endregion

        #region Public (static) methods

        /// <summary>
        /// Adds two complex impedances.
        /// </summary>
        /// <param name="z1">Impedance 1.</param>
        /// <param name="z2">Impedance 2.</param>
        public static Impedance Add(Impedance z1, Impedance z2)
        {
            if (z1 == null)
                throw new ArgumentNullException("z1");
            if (z2 == null)
                throw new ArgumentNullException("z2");
            // Adding component by component matches complex addition, so the sum is the same as
            // z1.Z + z2.Z.
            return new Impedance(z1.R + z2.R, z1.X + z2.X);
        }

        /// <summary>
        /// Subtract two complex impedances.
        /// </summary>
        /// <returns>The difference z1-z2 .</returns>
        /// <param name="z1">Impedance 1.</param>
        /// <param name="z2">Impedance 2.</param>
        public static Impedance Subtract(Impedance z1, Impedance z2)
        {
            if (z1 == null)
                throw new ArgumentNullException("z1");
            if (z2 == null)
                throw new ArgumentNullException("z2");
            return new Impedance(z1.R - z2.R, z1.X - z2.X);
        }

        /// <summary>
        /// The multiply
        /// </summary>
        /// <param name="z">The z<see cref="Impedance"/></param>
        /// <param name="a">The a<see cref="double"/></param>
        /// <returns>The <see cref="Impedance"/></returns>
        public static Impedance Multiply(Impedance z, double a)
        {
            if (z == null)
                throw new ArgumentNullException("z");
            // Both parts scale by the same factor. A zero or negative factor is accepted.
            return new Impedance(z.R * a, z.X * a);
        }
        #endregion

        #region Public overrides

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            // Invariant culture keeps '.' as the decimal separator on every locale. F3 on
            // milliohms gives micro-ohm resolution, e.g. R=0.0125 prints "R=12.500 mOhm".
            return
                "R=" + (this.R * m_ConversionMilli).ToString("F3", CultureInfo.InvariantCulture) + " mOhm" +
                "  X=" + (this.X * m_ConversionMilli).ToString("F3", CultureInfo.InvariantCulture) + " mOhm" +
                "  |Z|=" + (this.Magnitude * m_ConversionMilli).ToString("F3", CultureInfo.InvariantCulture) + " mOhm";
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The obj<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            // The 'as' cast yields null for other types and for null, and the typed Equals returns
            // false for both.
            return Equals(obj as Impedance);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The other<see cref="Impedance"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(Impedance other)
        {
            // This goes through the overloaded operator !=, which settles the null cases itself
            // without calling Equals, so there is no recursion.
            if (other != null)
            {
                // Exact double comparison: values that differ only by rounding, e.g. after a sum
                // and its inverse subtraction, compare unequal.
                return
                    this.Z.Equals(other.Z);
            }
            return false;
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            // R, X and Magnitude all derive from Z, so equal Z always gives equal hashes, in line
            // with Equals. Changing R, X or Z changes the hash of an instance already placed in a
            // hashed collection.
            int hash = -548987394;
            hash = hash * -1521134295 + this.Z.GetHashCode();
            hash = hash * -1521134295 + this.R.GetHashCode();
            hash = hash * -1521134295 + this.X.GetHashCode();
            hash = hash * -1521134295 + this.Magnitude.GetHashCode();
            return hash;
        }

        /// <summary>
        /// The operator ==
        /// </summary>
        /// <param name="z1">The z1<see cref="Impedance"/></param>
        /// <param name="z2">The z2<see cref="Impedance"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(Impedance z1, Impedance z2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(z1, z2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)z1 == null) || ((object)z2 == null))
            {
                return false;
            }

            // Return true if the fields match:
            if (z1.Equals(z2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The operator !=
        /// </summary>
        /// <param name="z1">The z1<see cref="Impedance"/></param>
        /// <param name="z2">The z2<see cref="Impedance"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(Impedance z1, Impedance z2)
        {
            // Defined through == so the two operators can never disagree.
            return !(z1 == z2);
        }

        /// <summary>
        /// The operator +
        /// </summary>
        /// <param name="z1">The z1<see cref="Impedance"/></param>
        /// <param name="z2">The z2<see cref="Impedance"/></param>
        /// <returns>The <see cref="Impedance"/></returns>
        public static Impedance operator +(Impedance z1, Impedance z2)
        {
            // Unlike ==, a null operand throws ArgumentNullException here because Add does so.
            return Add(z1, z2);
        }

        /// <summary>
        /// The operator -
        /// </summary>
        /// <param name="z1">The z1<see cref="Impedance"/></param>
        /// <param name="z2">The z2<see cref="Impedance"/></param>
        /// <returns>The <see cref="Impedance"/></returns>
        public static Impedance operator -(Impedance z1, Impedance z2)
        {
            return Subtract(z1, z2);
        }

        /// <summary>
        /// The operator *
        /// </summary>
        /// <param name="z">The z<see cref="Impedance"/></param>
        /// <param name="a">The a<see cref="double"/></param>
        /// <returns>The <see cref="Impedance"/></returns>
        public static Impedance operator *(Impedance z, double a)
        {
            // Only the impedance-first order is declared, so a scale factor must stand on the
            // right.
            return Multiply(z, a);
        }

        #endregion
    }
}
