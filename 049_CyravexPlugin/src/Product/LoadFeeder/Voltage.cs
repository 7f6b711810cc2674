/*
 * Holds a voltage type with a minimum and maximum value, where the single-value constructor makes
 * both bounds equal; equality and hashing compare all three parts.
 */
#region Imports

using System;
using Cyravex.Shared.Units;

#endregion

namespace Cyravex.Plugin.Product.LoadFeeder
{
    [PublicAPI]
    public class Voltage : IEquatable<Voltage>
    {
        /// <summary>
        /// Both bounds get the same value, giving a one-point range.
        /// </summary>
        public Voltage(VoltageType type, ValueWithUnit value) : this(type, value, value)
        {
        }

        public Voltage(VoltageType type, ValueWithUnit minimum, ValueWithUnit maximum)
        {
            VoltageType = type;
            Minimum = minimum;
            Maximum = maximum;
        }

        public ValueWithUnit Maximum { get; }
        public ValueWithUnit Minimum { get; }
        public VoltageType VoltageType { get; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact type must match, so an instance of a derived class never equals a base
            // Voltage.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Voltage)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null bounds hash as 0; unchecked lets the 397 products wrap instead of throwing.
                return (((Maximum != null ? Maximum.GetHashCode() : 0) * 397) ^
                        (Minimum != null ? Minimum.GetHashCode() : 0)) * 397 ^ (int)VoltageType;
            }
        }

        public bool Equals(Voltage? other)
        {
            if (other == null)
            {
                return false;
            }

            // Static object.Equals handles null bounds on either side.
            return Equals(Maximum, other.Maximum) && Equals(Minimum, other.Minimum) &&
                   VoltageType == other.VoltageType;
        }
    }
}
