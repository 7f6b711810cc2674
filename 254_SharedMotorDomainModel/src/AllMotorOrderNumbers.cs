/*
 * Bundles the order-number sets for the motor, the gearbox and the drive-system inverter into one
 * sealed object with get-only properties. Clone copies each set through its own Clone, Equals
 * compares the sets pairwise with ObjectsEqual, and GetHashCode combines the hashes of the three
 * references.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainModel
{
    public sealed class AllMotorOrderNumbers : IEquatable<AllMotorOrderNumbers>, ICloneable<AllMotorOrderNumbers>
    {
        public IOrderNumbers MotorOrderNumbers { get; }
        public IOrderNumbers GearBoxOrderNumbers { get; }
        public IOrderNumbers DriveSystemInverterOrderNumbers { get; }

        public AllMotorOrderNumbers(IOrderNumbers motorOrderNumbers, IOrderNumbers gearBoxOrderNumbers,
            IOrderNumbers driveSystemInverterOrderNumbers)
        {
            MotorOrderNumbers = motorOrderNumbers;
            GearBoxOrderNumbers = gearBoxOrderNumbers;
            DriveSystemInverterOrderNumbers = driveSystemInverterOrderNumbers;
        }

        /// <summary>
        /// Builds a new instance from clones of each set; the null-conditional calls keep a missing
        /// set null in the copy instead of throwing.
        /// </summary>
        public AllMotorOrderNumbers Clone()
        {
            return new AllMotorOrderNumbers(
                MotorOrderNumbers?.Clone(),
                GearBoxOrderNumbers?.Clone(),
                DriveSystemInverterOrderNumbers?.Clone()
            );
        }

        /// <summary>
        /// A null other is unequal. Otherwise the motor, gearbox and inverter sets must each match
        /// through ObjectsEqual, checked in that order, and the first mismatch stops the &amp;&amp;
        /// chain.
        /// </summary>
        public bool Equals(AllMotorOrderNumbers other)
        {
            if (other == null)
            {
                return false;
            }

            return this.MotorOrderNumbers.ObjectsEqual(other.MotorOrderNumbers) && 
                   this.GearBoxOrderNumbers.ObjectsEqual(other.GearBoxOrderNumbers) && 
                   this.DriveSystemInverterOrderNumbers.ObjectsEqual(other.DriveSystemInverterOrderNumbers);
        }
        /// <summary>
        /// The same reference is equal at once, and any object that is not this type, null
        /// included, is unequal; otherwise the typed Equals decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not AllMotorOrderNumbers other)
            {
                return false;
            }

            return Equals(other);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(MotorOrderNumbers);
            hash.Add(GearBoxOrderNumbers);
            hash.Add(DriveSystemInverterOrderNumbers);

            return hash.ToHashCode();
        }
    }
}
