/*
 * Holds a list of motion movements together with validity, deceleration-visibility and model-type
 * flags, and provides copying, serialization and two kinds of comparison for it. The default
 * constructor builds an empty profile. GetObjectData and the protected constructor write and read
 * the same five named entries, so their key strings must stay identical. Equals and GetHashCode
 * cover all five members, while ValueEquals compares only the deceleration flag and the movements
 * field by field, using HasDifferentNaN to catch a NaN that sits in one movement but not the
 * other.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
// ReSharper disable MemberCanBePrivate.Global

namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_12VersionObjects
{
    /// <summary>
    /// Serializable through both the attribute and ISerializable, so the runtime uses the custom
    /// constructor and GetObjectData below rather than reflecting over fields.
    /// </summary>
    [Serializable]
    public sealed class MotionProfile : ICloneable<MotionProfile>, ISerializable, IEquatable<MotionProfile>
    {
        public List<MotionProfileMovement> Movements { get; set; }
        public bool IsValid { get; set; }
        public bool IsValidated { get; set; }
        public bool IsDecelerationVisible { get; set; }
        public ModelType ModelType { get; set; }

        /// <summary>
        /// A fresh profile has no movements, counts as valid but not yet validated, hides
        /// deceleration and has an undefined model type.
        /// </summary>
        public MotionProfile()
        {
            Movements = new List<MotionProfileMovement>();
            IsValid = true;
            IsValidated = false;
            IsDecelerationVisible = false;
            ModelType = ModelType.Undefined;
        }

        //serialization constructor
        protected MotionProfile(SerializationInfo info, StreamingContext context)
        {
            // Each key and type here must match what GetObjectData writes; a renamed or missing
            // key makes GetValue fail during deserialization.
            Movements = (List<MotionProfileMovement>)info.GetValue("Movements", typeof(List<MotionProfileMovement>));
            IsValid = (bool)info.GetValue("IsValid", typeof(bool));
            IsValidated = (bool)info.GetValue("IsValidated", typeof(bool));
            IsDecelerationVisible = (bool)info.GetValue("IsDecelerationVisible", typeof(bool));
            ModelType = (ModelType)info.GetValue("ModelType", typeof(ModelType));
        }

        /// <summary>
        /// The movement list goes through CloneList, while the flags and ModelType, being bools and
        /// an enum, are copied as values.
        /// </summary>
        public MotionProfile Clone()
        {
            return new MotionProfile
            {
                Movements = Movements.CloneList(),
                IsValid = IsValid,
                IsValidated = IsValidated,
                IsDecelerationVisible = IsDecelerationVisible,
                ModelType = ModelType
            };
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // Entries are written under the same names the serialization constructor reads back.
            info.AddValue("Movements", Movements, typeof(List<MotionProfileMovement>));
            info.AddValue("IsValid", IsValid, typeof(bool));
            info.AddValue("IsValidated", IsValidated, typeof(bool));
            info.AddValue("IsDecelerationVisible", IsDecelerationVisible, typeof(bool));
            info.AddValue("ModelType", ModelType, typeof(ModelType));
        }

        /// <summary>
        /// Unlike Equals, this ignores IsValid, IsValidated and ModelType, so two profiles
        /// differing only in those still match here. The argument must not be null, because its
        /// Movements is read straight away.
        /// </summary>
        public bool ValueEquals(MotionProfile o)
        {
            // Comparing counts first keeps the index loop below from reading past the end of the
            // other list.
            if (o.Movements.Count != Movements.Count)
            {
                return false;
            }

            if (o.IsDecelerationVisible != IsDecelerationVisible)
            {
                return false;
            }

            // Movements are matched by position, so the lists [A, B] and [B, A] fail at index 0
            // whenever A and B differ in any compared field.
            for (var i = 0; i < Movements.Count; i++)
            {
                var movement = Movements[i];
                var otherMovement = o.Movements[i];

                // Any single mismatch among keys, indexes, enums, names or the ValueEquals results
                // of the measured quantities ends the comparison with false. Name.Equals is called
                // on this movement's Name, so that Name must not be null.
                if (movement.Key != otherMovement.Key || movement.Index != otherMovement.Index ||
                    movement.SumOfPins != otherMovement.SumOfPins ||
                    movement.RoundingType != otherMovement.RoundingType ||
                    !movement.Name.Equals(otherMovement.Name) ||
                    !movement.MaxVelocity.ValueEquals(otherMovement.MaxVelocity) ||
                    !movement.Acceleration.ValueEquals(otherMovement.Acceleration) ||
                    !movement.Distance.ValueEquals(otherMovement.Distance) ||
                    !movement.Position.ValueEquals(otherMovement.Position) ||
                    !movement.ConstantTime.ValueEquals(otherMovement.ConstantTime) ||
                    !movement.Duration.ValueEquals(otherMovement.Duration) ||
                    !movement.PauseTime.ValueEquals(otherMovement.PauseTime) ||
                    movement.PauseType != otherMovement.PauseType ||
                    !movement.CumulatedTime.ValueEquals(otherMovement.CumulatedTime) ||
                    !movement.Deceleration.ValueEquals(otherMovement.Deceleration) ||
                    !movement.AccelerationTime.ValueEquals(otherMovement.AccelerationTime) ||
                    !movement.Jerk.ValueEquals(otherMovement.Jerk) ||
                    !movement.RoundingTime.ValueEquals(otherMovement.RoundingTime) ||
                    !movement.DecelerationTime.ValueEquals(otherMovement.DecelerationTime) ||
                    !movement.AdditionalMass.ValueEquals(otherMovement.AdditionalMass) ||
                    !movement.AdditionalForce.ValueEquals(otherMovement.AdditionalForce) ||
                    !movement.AdditionalInertia.ValueEquals(otherMovement.AdditionalInertia) ||
                    !movement.AdditionalTorque.ValueEquals(otherMovement.AdditionalTorque) ||
                    !movement.AdditionalAngle.ValueEquals(otherMovement.AdditionalAngle) ||
                    !movement.PauseType.Equals(otherMovement.PauseType) ||
                    !movement.Trapezoid.Equals(otherMovement.Trapezoid))
                {
                    return false;
                }

                // Shape and direction flags are checked separately, and the NaN check runs last,
                // once every other field has matched.
                if (!movement.Triangle.Equals(otherMovement.Triangle) ||
                    !movement.Stepwise.Equals(otherMovement.Stepwise) ||
                    !movement.IsBackWard.Equals(otherMovement.IsBackWard) ||
                    HasDifferentNaN(movement, otherMovement))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when some listed quantity is NaN on this movement but not on the other. For
        /// example, if this MaxVelocity.Value is NaN and the other's is 2.0, the result is true; if
        /// both are NaN, that clause adds nothing.
        /// </summary>
        private bool HasDifferentNaN(MotionProfileMovement thisMovement, MotionProfileMovement otherMovement)
        {
            // One value is NaN and the other is not!
            if (double.IsNaN(thisMovement.MaxVelocity.Value) && !double.IsNaN(otherMovement.MaxVelocity.Value) ||
                double.IsNaN(thisMovement.Acceleration.Value) && !double.IsNaN(otherMovement.Acceleration.Value) ||
                double.IsNaN(thisMovement.Jerk.Value) && !double.IsNaN(otherMovement.Jerk.Value) ||
                double.IsNaN(thisMovement.RoundingTime.Value) && !double.IsNaN(otherMovement.RoundingTime.Value) ||
                double.IsNaN(thisMovement.Distance.Value) && !double.IsNaN(otherMovement.Distance.Value) ||
                double.IsNaN(thisMovement.Position.Value) && !double.IsNaN(otherMovement.Position.Value) ||
                double.IsNaN(thisMovement.ConstantTime.Value) && !double.IsNaN(otherMovement.ConstantTime.Value) ||
                double.IsNaN(thisMovement.Duration.Value) && !double.IsNaN(otherMovement.Duration.Value) ||
                double.IsNaN(thisMovement.PauseTime.Value) && !double.IsNaN(otherMovement.PauseTime.Value) ||
                double.IsNaN(thisMovement.CumulatedTime.Value) && !double.IsNaN(otherMovement.CumulatedTime.Value) ||
                double.IsNaN(thisMovement.Deceleration.Value) && !double.IsNaN(otherMovement.Deceleration.Value) ||
                double.IsNaN(thisMovement.AccelerationTime.Value) && !double.IsNaN(otherMovement.AccelerationTime.Value) ||
                double.IsNaN(thisMovement.DecelerationTime.Value) && !double.IsNaN(otherMovement.DecelerationTime.Value) ||
                double.IsNaN(thisMovement.AdditionalMass.Value) && !double.IsNaN(otherMovement.AdditionalMass.Value) ||
                double.IsNaN(thisMovement.AdditionalForce.Value) && !double.IsNaN(otherMovement.AdditionalForce.Value) ||
                double.IsNaN(thisMovement.AdditionalInertia.Value) && !double.IsNaN(otherMovement.AdditionalInertia.Value) ||
                double.IsNaN(thisMovement.AdditionalTorque.Value) && !double.IsNaN(otherMovement.AdditionalTorque.Value) ||
                double.IsNaN(thisMovement.AdditionalAngle.Value) && !double.IsNaN(otherMovement.AdditionalAngle.Value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null argument or one of another type becomes null through the as cast, and the typed
        /// overload then returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as MotionProfile);
        }

        /// <summary>
        /// The movement lists are compared in order with SequenceEqualSafe, after the cheap flag
        /// checks have already passed.
        /// </summary>
        public bool Equals(MotionProfile? other)
        {
            return other is not null &&
                   IsValid == other.IsValid &&
                   IsValidated == other.IsValidated &&
                   IsDecelerationVisible == other.IsDecelerationVisible &&
                   Movements.SequenceEqualSafe(other.Movements) &&
                   ModelType == other.ModelType;
        }

        /// <summary>
        /// Hashes the same five members that Equals compares, with the movement list reduced to one
        /// value by GetEnumerableHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(IsValid,
                                    IsValidated,
                                    IsDecelerationVisible,
                                    Movements.GetEnumerableHashCode(),
                                    ModelType);
        }
    }
}
