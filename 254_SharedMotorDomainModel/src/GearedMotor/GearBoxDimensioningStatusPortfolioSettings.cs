/*
 * Holds three ValidationResult checks of a gearbox against portfolio settings (gearbox type,
 * selected solutions and Ex protection) and derives their combined SumState through
 * SumStateCalculator. The values are set once, either one by one or all alike through CreateWith,
 * and have only getters afterwards. GetObjectData writes the three values under their property
 * names, and the (info, context) constructor reads them back under the same names through
 * StateSerializer. Renaming a property therefore changes the stored key.
 * GearboxDimSpecsAndPortfolioStatus creates, serializes and compares this type as one of its three
 * children.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.GearedMotor
{
    /// <summary>
    /// Status of Dimensionig according to Portfolio Settings
    /// </summary>
    [Serializable]
    public class GearBoxDimensioningStatusPortfolioSettings : EqualityComparerBase<GearBoxDimensioningStatusPortfolioSettings>, ISerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="okGearboxType"></param>
        /// <param name="okSelectedSolutions"></param>
        /// <param name="okExProtection"></param>
        public GearBoxDimensioningStatusPortfolioSettings(ValidationResult okGearboxType, ValidationResult okSelectedSolutions, ValidationResult okExProtection)
        {
            this.OkGearboxType = okGearboxType;
            this.OkSelectedSolutions = okSelectedSolutions;
            this.OkExProtection = okExProtection;
        }


        /// <summary>
        /// all properties are the same e.g. unknown|unknown|unknown or blocked|blocked|blocked
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static GearBoxDimensioningStatusPortfolioSettings CreateWith(ValidationResult result)
        {
            // GearboxDimSpecsAndPortfolioStatus(ValidationResult) calls this factory so that every
            // leaf of its subtree starts in the same state. For example, Unknown gives Unknown for
            // all three checks.
            return new GearBoxDimensioningStatusPortfolioSettings(result, result, result);
        }

        /// <summary>
        /// deserialization constructor
        /// </summary>
        public GearBoxDimensioningStatusPortfolioSettings(SerializationInfo info, StreamingContext context)
        {
            // The keys come from nameof of the properties, so they match the names written by
            // GetObjectData below. They must also stay distinct from the keys of sibling objects
            // that share the same info.
            this.OkGearboxType = StateSerializer.Deserialize(info, context, nameof(this.OkGearboxType));
            this.OkSelectedSolutions = StateSerializer.Deserialize(info, context, nameof(this.OkSelectedSolutions));
            this.OkExProtection = StateSerializer.Deserialize(info, context, nameof(this.OkExProtection));
        }

        public ValidationResult OkGearboxType { get; }

        public ValidationResult OkSelectedSolutions { get; }

        public ValidationResult OkExProtection { get; }

        /// <summary>
        /// SumState is recomputed from the three current values on every read, so it cannot go
        /// stale. Note that the array lists selected solutions before gearbox type.
        /// </summary>
        public ValidationResult SumState =>
            SumStateCalculator.GetSumState(new[] { this.OkSelectedSolutions, this.OkGearboxType, this.OkExProtection });

        /// <summary>
        /// serialisation of all internal state values
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            // Each value is stored with its runtime type, ValidationResult. These keys
            // (OkGearboxType and the others) differ from the Ok_ keys of
            // GearboxDimensioningStatusDimSpecs, which writes into the same flat info.
            info.AddValue(nameof(this.OkGearboxType), this.OkGearboxType, this.OkGearboxType.GetType());
            info.AddValue(nameof(this.OkSelectedSolutions), this.OkSelectedSolutions, this.OkSelectedSolutions.GetType());
            info.AddValue(nameof(this.OkExProtection), this.OkExProtection, this.OkExProtection.GetType());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearBoxDimensioningStatusPortfolioSettings compareTo)
            {
                return false;
            }

            if (this.OkGearboxType != compareTo.OkGearboxType)
            {
                return false;
            }

            if (this.OkSelectedSolutions != compareTo.OkSelectedSolutions)
            {
                return false;
            }

            if (this.OkExProtection != compareTo.OkExProtection)
            {
                return false;
            }

            // SumState is derived only from the three fields compared above, so it is compared
            // here as one more check on the combined state.
            if (this.SumState != compareTo.SumState)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash uses only the three stored values. Instances that are equal under Equals
            // have equal values and so equal hashes.
            return HashCode.Combine(this.OkGearboxType,
                this.OkSelectedSolutions,
                this.OkExProtection);
        }
    }
}
