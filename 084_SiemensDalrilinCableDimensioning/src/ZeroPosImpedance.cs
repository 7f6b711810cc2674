using System;
using System.Globalization;

namespace Siemens.Dalrilin.CableDimensioning
{
    /// <summary>
    /// The ZeroPosImpedance
    /// </summary>
    public sealed class ZeroPosImpedance : IEquatable<ZeroPosImpedance>
    {
        #region Consts

        /// <summary>
        /// Display-only conversion from ohms to milliohms, as in Impedance.
        /// </summary>
        private const int m_ConversionMilli = 1000;

        #endregion

        #region Autoproperties

        /// <summary>
        /// Zero path impedance for fault current calculation.
        /// </summary>
        /// <value>Zero path impedance.</value>
        public Impedance Zero { get; set; }

        /// <summary>
        /// Positive path impedance for fault current calculation.
        /// </summary>
        /// <value>Positive path impedance.</value>
        public Impedance Pos { get; set; }

        #endregion

        #region C_tor

        /// <summary>
        /// Init <see cref="ZeroPosImpedance"/> with given ZeroPath and PosPath impedance.
        /// </summary>
        /// <param name="zero">Zero path impedance.</param>
        /// <param name="pos">Positive path impedance.</param>
        public ZeroPosImpedance(Impedance zero, Impedance pos)
        {
            // The references are kept, not copied: Impedance is mutable, so later changes made
            // through the passed instances show up here. Null is not checked, yet Add, Subtract,
            // ToString, Equals and GetHashCode all dereference Zero and Pos.
            this.Zero = zero;
            this.Pos = pos;
        }

        /// <summary>
        /// Fresh <see cref="ZeroPosImpedance"/> with predefined value R0=0, X0=0, R1=0, X1=0.
        /// </summary>
        public ZeroPosImpedance()
        {
            // Two separate instances, so changing R or X of one sequence never alters the other.
            this.Zero = new Impedance(0.0, 0.0);
            this.Pos = new Impedance(0.0, 0.0);
        }

        /// <summary>
        /// Init <see cref="ZeroPosImpedance"/> for given <see cref="ZeroPosImpedancePerMeter"/> 
        /// and cable length.
        /// </summary>
        public ZeroPosImpedance(ZeroPosImpedancePerMeter zeroPos, int cableLength)
        {
            if (zeroPos == null)
                throw new ArgumentNullException("zeroPos");

            // Both sequences use the same length, e.g. at 100 m a zero-sequence 0.0008 ohm/m
            // becomes 0.08 ohm and a positive-sequence 0.0002 ohm/m becomes 0.02 ohm.
            this.Zero = new Impedance(zeroPos.Zero, cableLength);
            this.Pos = new Impedance(zeroPos.Pos, cableLength);
        }
        #endregion

        #region Public (static) methods

        /// <summary>
        /// Addition of impedances.
        /// </summary>
        /// <param name="z1">Impedance 1.</param>
        /// <param name="z2">Impedance 2.</param>
        public static ZeroPosImpedance Add(ZeroPosImpedance z1, ZeroPosImpedance z2)
        {
            if (z1 == null)
                throw new ArgumentNullException("z1");
            if (z2 == null)
                throw new ArgumentNullException("z2");
            // Sequences are added separately and never mixed. A null Zero or Pos in either operand
            // makes the Impedance operator throw.
            return new ZeroPosImpedance(z1.Zero + z2.Zero, z1.Pos + z2.Pos);
        }

        /// <summary>
        /// Subtraction of impedances.
        /// </summary>
        /// <param name="z1">Impedance 1.</param>
        /// <param name="z2">Impedance 2.</param>
        public static ZeroPosImpedance Subtract(ZeroPosImpedance z1, ZeroPosImpedance z2)
        {
            if (z1 == null)
                throw new ArgumentNullException("z1");
            if (z2 == null)
                throw new ArgumentNullException("z2");
            return new ZeroPosImpedance(z1.Zero - z2.Zero, z1.Pos - z2.Pos);
        }
        #endregion

        #region Public overrides

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            // F0 rounds to whole milliohms, unlike the three decimals of Impedance.ToString. For
            // example, 0.0126 ohm prints as 13, so small differences disappear from this text.
            return
                "R0=" + (this.Zero.R * m_ConversionMilli).ToString("F0", CultureInfo.InvariantCulture) +
                ", X0=" + (this.Zero.X * m_ConversionMilli).ToString("F0", CultureInfo.InvariantCulture) +
                ", |Z0|=" + (this.Zero.Magnitude * m_ConversionMilli).ToString("F0", CultureInfo.InvariantCulture) +
                ",  R1=" + (this.Pos.R * m_ConversionMilli).ToString("F0", CultureInfo.InvariantCulture) +
                ", X1=" + (this.Pos.X * m_ConversionMilli).ToString("F0", CultureInfo.InvariantCulture) +
                ", |Z1|=" + (this.Pos.Magnitude * m_ConversionMilli).ToString("F0", CultureInfo.InvariantCulture) +
                " in[mOhm]";
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The obj<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ZeroPosImpedance);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The other<see cref="ZeroPosImpedance"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(ZeroPosImpedance other)
        {
            // The overloaded != handles a null other without calling Equals. Both sequences are
            // then compared by exact double equality through Impedance.Equals.
            return 
                other != null && 
                this.Zero.Equals(other.Zero) && 
                this.Pos.Equals(other.Pos);
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            // Built from the component hashes, so it follows Equals. Replacing or changing Zero or
            // Pos changes it.
            var hashCode = -69852124;
            hashCode = hashCode * -1521134295 + this.Zero.GetHashCode();
            hashCode = hashCode * -1521134295 + this.Pos.GetHashCode();
            return hashCode;
        }
        #endregion

        #region Public operators

        /// <summary>
        /// Compare two <see cref="ZeroPosImpedance"/> instances.
        /// </summary>
        /// <returns><c>true</c>, if first and second share the same values. <c>False</c> otherwise.</returns>
        /// <param name="z1">ZeroPosImpedance 1.</param>
        /// <param name="z2">ZeroPosImpedance 2.</param>
        public static bool operator ==(ZeroPosImpedance z1, ZeroPosImpedance z2)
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
        /// Defined through == so the two operators always agree.
        /// </summary>
        public static bool operator !=(ZeroPosImpedance z1, ZeroPosImpedance z2)
        {
            return !(z1 == z2);
        }

        /// <summary>
        /// Addition of impedances.
        /// </summary>
        /// <param name="z1">Impedance 1.</param>
        /// <param name="z2">Impedance 2.</param>
        public static ZeroPosImpedance operator +(ZeroPosImpedance z1, ZeroPosImpedance z2)
        {
            // Null operands throw ArgumentNullException from Add, unlike ==, which accepts null.
            return Add(z1, z2);
        }

        /// <summary>
        /// Subtraction of impedances.
        /// </summary>
        /// <returns>The difference z1-z2 .</returns>
        /// <param name="z1">Impedance 1.</param>
        /// <param name="z2">Impedance 2.</param>
        public static ZeroPosImpedance operator -(ZeroPosImpedance z1, ZeroPosImpedance z2)
        {
            return Subtract(z1, z2);
        }
        #endregion
    }
}
