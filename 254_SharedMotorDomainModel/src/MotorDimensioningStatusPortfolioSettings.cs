/*
 * Holds six validation results from a motor dimensioning portfolio check and derives combined
 * states from them. Properties are get-only, so each constructor fixes all six values: all Ok, all
 * one given value, or each set separately. SumStateWithoutSafety combines five of the results
 * through SumStateCalculator, and SumState combines that outcome with OkMotorEncoder4Safety.
 * GetObjectData and the serialization constructor write and read the same six keys, and Equals and
 * GetHashCode compare the same six values.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel
{
    [Serializable]
    public sealed class MotorDimensioningStatusPortfolioSettings :
        EqualityComparerBase<MotorDimensioningStatusPortfolioSettings>, ISerializable, IEquatable<MotorDimensioningStatusPortfolioSettings>
    {
        /// <summary>
        /// Each property is assigned only in a constructor, so an instance keeps the same values
        /// for its whole life.
        /// </summary>
        public ValidationResult OkExplosionProtection { get; }
        public ValidationResult OkGearboxCategory { get; }
        public ValidationResult OkSelectedSolutions { get; }
        public ValidationResult OkProductCertificates { get; }
        public ValidationResult OkServiceFactorSimogearAtex1And21 { get; }
        public ValidationResult OkMotorEncoder4Safety { get; }
        /// <summary>
        /// Starts with every result set to ValidationResult.Ok.
        /// </summary>
        public MotorDimensioningStatusPortfolioSettings()
        {
            OkExplosionProtection = OkGearboxCategory = OkSelectedSolutions = OkProductCertificates =
                OkServiceFactorSimogearAtex1And21 = OkMotorEncoder4Safety = ValidationResult.Ok;
        }
        public MotorDimensioningStatusPortfolioSettings(
            ValidationResult okExplosionProtection, ValidationResult okGearboxCategory, ValidationResult okSelectedSolutions, ValidationResult okProductCertificates,
            ValidationResult okServiceFactorSimogearAtex1And21, ValidationResult okMotorEncoder4Safety)
        {
            OkExplosionProtection = okExplosionProtection;
            OkGearboxCategory = okGearboxCategory;
            OkSelectedSolutions = okSelectedSolutions;
            OkProductCertificates = okProductCertificates;
            OkServiceFactorSimogearAtex1And21 = okServiceFactorSimogearAtex1And21;
            OkMotorEncoder4Safety = okMotorEncoder4Safety;
        }
        /// <summary>
        /// Gives all six results the same value, for example to mark every check with one shared
        /// outcome.
        /// </summary>
        public MotorDimensioningStatusPortfolioSettings(ValidationResult validationResult)
        {
            OkExplosionProtection = OkGearboxCategory = OkSelectedSolutions = OkProductCertificates =
                OkServiceFactorSimogearAtex1And21 = OkMotorEncoder4Safety = validationResult;
        }

        /// <summary>
        /// Each key here must match the key written in GetObjectData, or reading the stored value
        /// will fail.
        /// </summary>
        public MotorDimensioningStatusPortfolioSettings(SerializationInfo info, StreamingContext context)
        {
            OkExplosionProtection = (ValidationResult)info.GetValue("OkExplosionProtection", OkExplosionProtection.GetType());
            OkGearboxCategory = (ValidationResult)info.GetValue("OkGearboxCategory", OkGearboxCategory.GetType());
            OkSelectedSolutions = (ValidationResult)info.GetValue("OkSelectedSolutions", OkSelectedSolutions.GetType());
            OkProductCertificates = (ValidationResult)info.GetValue("OkProductCertificates", OkProductCertificates.GetType());
            OkServiceFactorSimogearAtex1And21 = (ValidationResult)info.GetValue("OkServiceFactorSimogearAtex1And21", OkServiceFactorSimogearAtex1And21.GetType());
            OkMotorEncoder4Safety = (ValidationResult)info.GetValue("OkMotorEncoder4Safety", OkMotorEncoder4Safety.GetType());
        }

        /// <summary>
        /// Recomputed on every read and never cached; the safety result joins the combination only
        /// here, after the other five have been combined.
        /// </summary>
        public ValidationResult SumState => SumStateCalculator.GetSumState(SumStateWithoutSafety,  OkMotorEncoder4Safety);
        /// <summary>
        /// Leaves out OkMotorEncoder4Safety, so callers can get the combined state with that result
        /// excluded.
        /// </summary>
        public ValidationResult SumStateWithoutSafety => SumStateCalculator.GetSumState(OkExplosionProtection, OkGearboxCategory, OkSelectedSolutions, 
                                                                                        OkProductCertificates, OkServiceFactorSimogearAtex1And21);
        /// <summary>
        /// Writes the six values under their property names, which the serialization constructor
        /// reads back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("OkExplosionProtection", OkExplosionProtection, OkExplosionProtection.GetType());
            info.AddValue("OkGearboxCategory", OkGearboxCategory, OkGearboxCategory.GetType());
            info.AddValue("OkSelectedSolutions", OkSelectedSolutions, OkSelectedSolutions.GetType());
            info.AddValue("OkProductCertificates", OkProductCertificates, OkProductCertificates.GetType());
            info.AddValue("OkServiceFactorSimogearAtex1And21", OkServiceFactorSimogearAtex1And21, OkServiceFactorSimogearAtex1And21.GetType());
            info.AddValue("OkMotorEncoder4Safety", OkMotorEncoder4Safety, OkMotorEncoder4Safety.GetType());
        }

        /// <summary>
        /// Compares all six results with ==, so two instances holding equal values are equal even
        /// if they are different objects.
        /// </summary>
        public bool Equals(MotorDimensioningStatusPortfolioSettings other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return OkExplosionProtection == other.OkExplosionProtection 
                   && OkGearboxCategory == other.OkGearboxCategory
                   && OkSelectedSolutions == other.OkSelectedSolutions
                   && OkProductCertificates == other.OkProductCertificates 
                   && OkServiceFactorSimogearAtex1And21 == other.OkServiceFactorSimogearAtex1And21
                   && OkMotorEncoder4Safety == other.OkMotorEncoder4Safety;
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type; the class is sealed, so this only rejects objects
            // of other types.
            if (obj.GetType() != GetType()) return false;
            return Equals((MotorDimensioningStatusPortfolioSettings)obj);
        }

        /// <summary>
        /// Any change to the fields compared in Equals must be made here too, so that equal
        /// instances keep the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Lets the repeated multiply-and-add wrap around on overflow instead of throwing.
            unchecked
            {
                int hashCode = 1009;
                // The first step gives 1009 * 1511 = 1,524,599 plus the first value's hash. The
                // order of the fields changes the result.
                hashCode = (hashCode * 1511) + OkExplosionProtection.GetHashCode();
                hashCode = (hashCode * 1511) + OkGearboxCategory.GetHashCode();
                hashCode = (hashCode * 1511) + OkSelectedSolutions.GetHashCode();
                hashCode = (hashCode * 1511) + OkProductCertificates.GetHashCode();
                hashCode = (hashCode * 1511) + OkServiceFactorSimogearAtex1And21.GetHashCode();
                hashCode = (hashCode * 1511) + OkMotorEncoder4Safety.GetHashCode();
                return hashCode;
            }
        }
    }
}
