/*
 * Holds two ValidationResult checks of a gearbox against its dimensioning specification,
 * Ok_GearBoxType and Ok_AccordingToVDINorm, and derives their combined SumState through
 * SumStateCalculator. Both values are fixed at construction, either one by one or both alike from
 * a single result, and the two factories build the all-Irrelevant and all-Unknown cases.
 * GetObjectData stores each value under its property name, and the (info, context) constructor
 * reads it back by that name through StateSerializer. GearboxDimSpecsAndPortfolioStatus creates,
 * serializes and compares this type as one of its children.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.GearedMotor
{
    /// <summary>
    /// This class contains the result states for the Gearbox Dimensioning Specification State.
    /// </summary>
    [Serializable]
    public class GearboxDimensioningStatusDimSpecs : EqualityComparerBase<GearboxDimensioningStatusDimSpecs>, ISerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GearboxDimensioningStatusDimSpecs(ValidationResult validationResult)
        {
            // A single result sets both checks, so for example Unknown gives Unknown and Unknown.
            this.Ok_GearBoxType = validationResult;
            this.Ok_AccordingToVDINorm = validationResult;
        }

        public GearboxDimensioningStatusDimSpecs(ValidationResult okGearboxType,
            ValidationResult okAccordingtoVDI)
        {
            this.Ok_GearBoxType = okGearboxType;
            this.Ok_AccordingToVDINorm = okAccordingtoVDI;
        }

        /// <summary>
        /// Every check is Irrelevant.
        /// </summary>
        public static GearboxDimensioningStatusDimSpecs CreateWithIrrelevant()
        {
            return new GearboxDimensioningStatusDimSpecs(ValidationResult.Irrelevant);
        }

        /// <summary>
        /// Every check is Unknown.
        /// </summary>
        public static GearboxDimensioningStatusDimSpecs CreateWithUnknown()
        {
            return new GearboxDimensioningStatusDimSpecs(ValidationResult.Unknown);
        }

        /// <summary>
        /// deserialization constructor
        /// </summary>
        public GearboxDimensioningStatusDimSpecs(SerializationInfo info, StreamingContext context)
        {
            // The keys use nameof, so renaming a property changes the key that the stored data
            // must contain.
            this.Ok_GearBoxType = StateSerializer.Deserialize(info, context, nameof(this.Ok_GearBoxType));
            this.Ok_AccordingToVDINorm = StateSerializer.Deserialize(info, context, nameof(this.Ok_AccordingToVDINorm));
        }

        /// <summary>
        /// Is Okay if GerBoxType fits the Drive solution or if not relevant
        /// </summary>
        public ValidationResult Ok_GearBoxType { get; }

        public ValidationResult Ok_AccordingToVDINorm { get; }


        /// <summary>
        /// SumState is recomputed on each read from the two current values. For example,
        /// CreateWithUnknown passes [Unknown, Unknown].
        /// </summary>
        public ValidationResult SumState =>
            SumStateCalculator.GetSumState(new[] { this.Ok_AccordingToVDINorm, this.Ok_GearBoxType });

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

            // Each value is stored with its runtime type under its property name. These names
            // share the flat info with the portfolio and environment siblings.
            info.AddValue(nameof(this.Ok_GearBoxType), this.Ok_GearBoxType, this.Ok_GearBoxType.GetType());
            info.AddValue(nameof(this.Ok_AccordingToVDINorm), this.Ok_AccordingToVDINorm, this.Ok_AccordingToVDINorm.GetType());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearboxDimensioningStatusDimSpecs compareTo)
            {
                return false;
            }

            // The two stored checks are compared exactly as enum values.
            if (this.Ok_GearBoxType != compareTo.Ok_GearBoxType)
            {
                return false;
            }

            if (this.Ok_AccordingToVDINorm != compareTo.Ok_AccordingToVDINorm)
            {
                return false;
            }

            // SumState is derived only from the two fields compared above.
            if (this.SumState != compareTo.SumState)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash includes SumState alongside the two values it is derived from, so equal
            // value pairs still hash alike.
            var hash = new HashCode();
            hash.Add(this.Ok_GearBoxType);
            hash.Add(this.Ok_AccordingToVDINorm);
            hash.Add(this.SumState);
            return hash.ToHashCode();
        }
    }
}
