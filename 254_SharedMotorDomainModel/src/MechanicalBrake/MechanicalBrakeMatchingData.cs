/*
 * Describes which motor a brake fits, by motor order number and short options, and whether it is
 * the default brake for that motor. Equality and hashing both use all three values.
 */
namespace Shared.Motor.DomainModel.MechanicalBrake
{
    using System;
    using Shared.Common.DomainModel;
    using System.Diagnostics.CodeAnalysis;

    public class MechanicalBrakeMatchingData : ICloneable<MechanicalBrakeMatchingData>, IEquatable<MechanicalBrakeMatchingData>
    {
        public string MatchMotorOrderNumber { get; }

        public string MatchMotorShortOptions { get; }

        public bool IsDefaultBrake { get; }

        public MechanicalBrakeMatchingData(
            string matchMotorOrderNo,
            string matchMotorShortOpt,
            bool isDefaultBrake)
        {
            this.MatchMotorOrderNumber = matchMotorOrderNo;
            this.MatchMotorShortOptions = matchMotorShortOpt;
            this.IsDefaultBrake = isDefaultBrake;
        }

        /// <summary>
        /// Strings are immutable, so passing them along as they are still gives an independent
        /// copy.
        /// </summary>
        public MechanicalBrakeMatchingData Clone()
        {
            return new MechanicalBrakeMatchingData(
                MatchMotorOrderNumber,
                MatchMotorShortOptions,
                IsDefaultBrake);
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalBrakeMatchingData);

        public bool Equals(MechanicalBrakeMatchingData other)
        {
            if (other is null)
            {
                return false;
            }

            // The static string.Equals compares ordinally and case-sensitively, and two null
            // strings count as equal.
            if (!string.Equals(MatchMotorOrderNumber, other.MatchMotorOrderNumber))
            {
                return false;
            }

            if (!string.Equals(MatchMotorShortOptions, other.MatchMotorShortOptions))
            {
                return false;
            }

            if (!IsDefaultBrake.Equals(other.IsDefaultBrake))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Adds the same three values that Equals checks. HashCode.Add accepts null strings, so an
        /// entry with missing text still hashes.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(MatchMotorOrderNumber);
            hashCode.Add(MatchMotorShortOptions);
            hashCode.Add(IsDefaultBrake);
            return hashCode.ToHashCode();
        }
    }
}
