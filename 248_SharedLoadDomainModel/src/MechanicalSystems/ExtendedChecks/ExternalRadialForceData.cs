/*
 * Holds the inputs of an external radial force check: an availability flag and four
 * NullablePinnableDouble values for pitch diameter, additional factor, transmission angle and
 * lever arm. The default constructor makes each value editable with its pin hidden, gives it a
 * range and uses its property name as its Description. The properties are init-only, so Clone can
 * start from the defaults and replace them in an object initializer. Equality and hashing cover
 * all five members and rely on NullablePinnableDouble's own Equals and GetHashCode.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks
{
    public sealed class ExternalRadialForceData : IEquatable<ExternalRadialForceData>,
                                                  ICloneable<ExternalRadialForceData>
    {
        public bool IsAvailable { get; init; }

        public NullablePinnableDouble PitchDiameter { get; init; }

        public NullablePinnableDouble AdditionalFactor { get; init; }

        public NullablePinnableDouble TransmissionAngle { get; init; }

        public NullablePinnableDouble LeverArm { get; init; }

        /// <summary>
        /// Default values: pitch diameter has no value and a range of 10 to 9999. Additional factor
        /// is 1 in 0 to 99. Transmission angle is 270 in 0 to 360. Lever arm has no value and a
        /// range of 0.01 to 999.99.
        /// </summary>
        public ExternalRadialForceData()
        {
            // The check starts switched off until a caller sets IsAvailable to true.
            IsAvailable = false;
            PitchDiameter = new NullablePinnableDouble(value: null,
                                                       isEditable: true,
                                                       isPinVisible: false)
            {
                MinValue = 10,
                MaxValue = 9999,
                Description = nameof(PitchDiameter)
            };
            AdditionalFactor = new NullablePinnableDouble(value: 1,
                                                          isEditable: true,
                                                          isPinVisible: false)
            {
                MinValue = 0,
                MaxValue = 99,
                Description = nameof(AdditionalFactor)
            };
            TransmissionAngle = new NullablePinnableDouble(value: 270,
                                                           isEditable: true,
                                                           isPinVisible: false)
            {
                MinValue = 0,
                MaxValue = 360,
                Description = nameof(TransmissionAngle)
            };
            LeverArm = new NullablePinnableDouble(value: null,
                                                  isEditable: true,
                                                  isPinVisible: false)
            {
                MinValue = 0.01,
                MaxValue = 999.99,
                Description = nameof(LeverArm)
            };
        }

        /// <summary>
        /// The default constructor runs first and builds four default values. The initializer then
        /// replaces each of them with a clone of this instance's value. The defaults are discarded,
        /// so the copy carries whatever this instance holds.
        /// </summary>
        public ExternalRadialForceData Clone()
        {
            return new ExternalRadialForceData
                {
                    IsAvailable = IsAvailable,
                    PitchDiameter = PitchDiameter.Clone(),
                    AdditionalFactor = AdditionalFactor.Clone(),
                    TransmissionAngle = TransmissionAngle.Clone(),
                    LeverArm = LeverArm.Clone()
                };
        }

        public override bool Equals(object? obj) => Equals(obj as ExternalRadialForceData);

        public bool Equals(ExternalRadialForceData? other)
        {
            if (other != null)
            {
                // Each value is compared through NullablePinnableDouble.Equals, so two instances
                // are equal only when all four values and the flag agree.
                return IsAvailable.Equals(other.IsAvailable) && PitchDiameter.Equals(other.PitchDiameter) &&
                       AdditionalFactor.Equals(other.AdditionalFactor) &&
                       TransmissionAngle.Equals(other.TransmissionAngle) && LeverArm.Equals(other.LeverArm);
            }

            return false;
        }

        /// <summary>
        /// Combines the same five members that Equals compares, which keeps hashing consistent with
        /// equality.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(IsAvailable, PitchDiameter, AdditionalFactor, TransmissionAngle, LeverArm);
        }
    }
}
