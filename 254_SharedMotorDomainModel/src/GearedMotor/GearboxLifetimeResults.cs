/*
 * Carries the results of a gearbox lifetime calculation. These are an overall LifetimeStatus,
 * gearbox and output bearing lifetimes as nullable SZDouble values, and status and stress pairs
 * for the inner sliding bearing, the output sliding bearing and the crown wheel. All values are
 * set in a constructor and have only getters. The nine-argument constructor sets every value,
 * while the two-argument one sets only the crown wheel pair. SumState combines LifetimeStatus with
 * the three optional statuses, counting a missing one as Irrelevant. GetObjectData writes all nine
 * properties under their names with declared types, and the (info, context) constructor reads them
 * back with the same names and types. Equality compares statuses exactly, lifetimes with Nullable
 * Equals and stresses with the imported Double.IsEqual.
 */
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Runtime.Serialization;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.GearedMotor
{
    /// <summary>
    /// this model contains the results of the gearbox lifetime calculation of hydra
    /// </summary>
    [Serializable]
    public class GearboxLifetimeResults : EqualityComparerBase<GearboxLifetimeResults>, ISerializable
    {
        /// <summary>
        /// All properties must be set at once ==> contructor pattern instead of fluent constructor
        /// </summary>
        /// <param name="lifetimeStatus"></param>
        /// <param name="gearboxLifetime"></param>
        /// <param name="outputBearingLifetime"></param>
        /// <param name="innerSlidingBearingStatus"></param>
        /// <param name="innerSlidingBearingStress"></param>
        /// <param name="outputSlidingBearingStatus"></param>
        /// <param name="outputSlidingBearingStress"></param>
        /// <param name="crownWheelStatus"></param>
        /// <param name="crownWheelStress"></param>
        public GearboxLifetimeResults(ValidationResult lifetimeStatus, SZDouble? gearboxLifetime, SZDouble? outputBearingLifetime, ValidationResult? innerSlidingBearingStatus, double? innerSlidingBearingStress, ValidationResult? outputSlidingBearingStatus, double? outputSlidingBearingStress, ValidationResult? crownWheelStatus, double? crownWheelStress)
        {
            // Values are stored as given, without range checks, so a null lifetime, status or
            // stress stays null.
            this.LifetimeStatus = lifetimeStatus;
            this.GearboxLifetime = gearboxLifetime;
            this.OutputBearingLifetime = outputBearingLifetime;
            this.InnerSlidingBearingStatus = innerSlidingBearingStatus;
            this.InnerSlidingBearingStress = innerSlidingBearingStress;
            this.OutputSlidingBearingStatus = outputSlidingBearingStatus;
            this.OutputSlidingBearingStress = outputSlidingBearingStress;
            this.CrownWheelStatus = crownWheelStatus;
            this.CrownWheelStress = crownWheelStress;
        }        

        /// <summary>
        /// deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public GearboxLifetimeResults(SerializationInfo info, StreamingContext context)
        {
            // A null info throws ArgumentNullException before any value is read.
            ArgumentNullException.ThrowIfNull(info);
            // GetValue throws SerializationException when a name is missing, so data must hold all
            // nine keys. The fallback to Irrelevant applies only when the stored object itself is
            // null.
            this.LifetimeStatus = (ValidationResult)(info.GetValue(nameof(this.LifetimeStatus), typeof(ValidationResult)) ?? ValidationResult.Irrelevant);
            // A null nullable was written as null and comes back as null, because casting a null
            // object to SZDouble? gives null.
            this.GearboxLifetime = (SZDouble?)info.GetValue(nameof(this.GearboxLifetime), typeof(SZDouble?));
            this.OutputBearingLifetime = (SZDouble?)info.GetValue(nameof(this.OutputBearingLifetime), typeof(SZDouble?));
            this.InnerSlidingBearingStatus = (ValidationResult?)info.GetValue(nameof(this.InnerSlidingBearingStatus), typeof(ValidationResult?));
            this.InnerSlidingBearingStress = (double?)info.GetValue(nameof(this.InnerSlidingBearingStress), typeof(double?));
            this.OutputSlidingBearingStatus = (ValidationResult?)info.GetValue(nameof(this.OutputSlidingBearingStatus), typeof(ValidationResult?));
            this.OutputSlidingBearingStress = (double?)info.GetValue(nameof(this.OutputSlidingBearingStress), typeof(double?));
            this.CrownWheelStatus = (ValidationResult?)info.GetValue(nameof(this.CrownWheelStatus), typeof(ValidationResult?));
            this.CrownWheelStress = (double?)info.GetValue(nameof(this.CrownWheelStress), typeof(double?));
        }

        /// <summary>
        /// contructor to set the crown wheel status and stress on the results object.
        /// </summary>
        /// <param name="crownWheelStatus"></param>
        /// <param name="crownWheelStress"></param>
        public GearboxLifetimeResults(ValidationResult? crownWheelStatus, double? crownWheelStress)
        {
            // The other properties keep their defaults: null for the nullable ones, and the zero
            // value of the ValidationResult enum for LifetimeStatus. That zero value then takes
            // part in SumState and Equals.
            this.CrownWheelStatus = crownWheelStatus;
            this.CrownWheelStress = crownWheelStress;
        }       

        /// <summary>
        /// Gets the all properties are valid.
        /// </summary>
        public ValidationResult LifetimeStatus { get; }
        /// <summary>
        /// Lifetimes use SZDouble, which the Equals override below compares through Nullable
        /// Equals, not Double.IsEqual.
        /// </summary>
        public SZDouble? GearboxLifetime { get; }
        public SZDouble? OutputBearingLifetime { get; }
        public ValidationResult? InnerSlidingBearingStatus { get; }
        public double? InnerSlidingBearingStress { get; }
        public ValidationResult? OutputSlidingBearingStatus { get; }
        public double? OutputSlidingBearingStress { get; }
        public ValidationResult? CrownWheelStatus { get; }
        public double? CrownWheelStress { get; }

        /// <summary>
        /// gives back a validation result for the gearbox lifetime
        /// </summary>
        public ValidationResult SumState
        {
            get
            {
                // For example, if only CrownWheelStatus is set to X, the list passed on is
                // [LifetimeStatus, Irrelevant, Irrelevant, X].
                var sumState = SumStateCalculator.GetSumState([
                    this.LifetimeStatus,
                    this.InnerSlidingBearingStatus??ValidationResult.Irrelevant,
                    this.OutputSlidingBearingStatus ?? ValidationResult.Irrelevant,
                    this.CrownWheelStatus ?? ValidationResult.Irrelevant]);

                return sumState;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearboxLifetimeResults compareTo)
            {
                return false;
            }

            if (this.LifetimeStatus != compareTo.LifetimeStatus)
            {
                return false;
            }
            // Nullable Equals returns true for two nulls and false for one null; otherwise it
            // calls the SZDouble Equals.
            if (!this.GearboxLifetime.Equals(compareTo.GearboxLifetime))
            {
                return false;
            }
            if (!this.OutputBearingLifetime.Equals(compareTo.OutputBearingLifetime))
            {
                return false;
            }
            // Nullable enums compare by ==, so null equals only null.
            if (this.InnerSlidingBearingStatus != compareTo.InnerSlidingBearingStatus)
            {
                return false;
            }

            // Stresses are compared with the imported Double.IsEqual on nullable doubles instead
            // of ==.
            if (!Double.IsEqual(this.InnerSlidingBearingStress, compareTo.InnerSlidingBearingStress))
            {
                return false;
            }
            if (this.OutputSlidingBearingStatus != compareTo.OutputSlidingBearingStatus)
            {
                return false;
            }


            if (!Double.IsEqual(this.OutputSlidingBearingStress, compareTo.OutputSlidingBearingStress))
            {
                return false;
            }
            if (this.CrownWheelStatus != compareTo.CrownWheelStatus)
            {
                return false;
            }

            if (!Double.IsEqual(this.CrownWheelStress, compareTo.CrownWheelStress))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Every stored property goes into the hash in the same order in which Equals checks
            // them.
            var hash = new HashCode();
            hash.Add(this.LifetimeStatus);
            hash.Add(this.GearboxLifetime);
            hash.Add(this.OutputBearingLifetime);
            hash.Add(this.InnerSlidingBearingStatus);
            hash.Add(this.InnerSlidingBearingStress);
            hash.Add(this.OutputSlidingBearingStatus);
            hash.Add(this.OutputSlidingBearingStress);
            hash.Add(this.CrownWheelStatus);
            hash.Add(this.CrownWheelStress);
            return hash.ToHashCode();
        }

        /// <summary>
        /// serializing object
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ArgumentNullException.ThrowIfNull(info);
            // Each value is stored with its declared, possibly nullable, type, so the constructor
            // above reads it back under the same name and type. Renaming a property or changing
            // its type changes the format that the constructor reads.
            info.AddValue(nameof(this.LifetimeStatus), this.LifetimeStatus, typeof(ValidationResult));
            info.AddValue(nameof(this.GearboxLifetime), this.GearboxLifetime, typeof(SZDouble?));
            info.AddValue(nameof(this.OutputBearingLifetime), this.OutputBearingLifetime, typeof(SZDouble?));
            info.AddValue(nameof(this.InnerSlidingBearingStatus), this.InnerSlidingBearingStatus, typeof(ValidationResult?));
            info.AddValue(nameof(this.InnerSlidingBearingStress), this.InnerSlidingBearingStress, typeof(double?));
            info.AddValue(nameof(this.OutputSlidingBearingStatus), this.OutputSlidingBearingStatus, typeof(ValidationResult?));
            info.AddValue(nameof(this.OutputSlidingBearingStress), this.OutputSlidingBearingStress, typeof(double?));
            info.AddValue(nameof(this.CrownWheelStatus), this.CrownWheelStatus, typeof(ValidationResult?));
            info.AddValue(nameof(this.CrownWheelStress), this.CrownWheelStress, typeof(double?));
        }
    }
}
