/*
 * Holds a motion profile as a list of movements plus validity, deceleration-visibility and
 * model-type settings, and supports copying, ISerializable round trips and two kinds of
 * comparison. GetObjectData writes each property under its nameof key and the SerializationInfo
 * constructor reads the same keys back, so the two must stay in step. Equals and GetHashCode cover
 * all five properties and agree with each other. ValueEquals is a separate field-by-field check of
 * the movements that ignores IsValid, IsValidated and ModelType and adds a NaN check through
 * HasDifferentNaN.
 */
using Desktop.Common.Infrastructure.ProjectMigration.V2022_07VersionObjects;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_06VersionObjects
{
    /// <summary>
    /// Sealed, so the as cast in Equals(object) can only yield an instance of exactly this class.
    /// </summary>
    [Serializable]
    public sealed class MotionProfile : ICloneable<MotionProfile>, ISerializable, IEquatable<MotionProfile>
    {
        /// <summary>
        /// Order matters: ValueEquals pairs entries by index, so the same movements in another
        /// order compare unequal there.
        /// </summary>
        public List<MotionProfileMovement> Movements { get; set; }

        public bool IsValid { get; set; }

        public bool IsValidated { get; set; }

        public bool IsDecelerationVisible { get; set; }

        public ModelType ModelType { get; set; }

        /// <summary>
        /// A new profile starts with no movements, counted as valid but not yet validated, with
        /// deceleration hidden and the linear model selected; Clone uses this constructor and then
        /// overwrites every property.
        /// </summary>
        public MotionProfile()
        {
            Movements = new List<MotionProfileMovement>();
            this.IsValid = true;
            this.IsValidated = false;
            this.IsDecelerationVisible = false;
            this.ModelType = ModelType.LinearModel;
        }

        /// <summary>
        /// Called by the serializer; each key is the property name via nameof, so renaming a
        /// property changes the key and data written under the old name no longer loads, because
        /// GetValue throws when a key is absent.
        /// </summary>
        public MotionProfile(SerializationInfo info, StreamingContext context)
        {
            Movements = (List<MotionProfileMovement>)info.GetValue(nameof(Movements), typeof(List<MotionProfileMovement>));
            IsValid = (bool)info.GetValue(nameof(IsValid), typeof(bool));
            IsValidated = (bool)info.GetValue(nameof(IsValidated), typeof(bool));
            IsDecelerationVisible = (bool)info.GetValue(nameof(IsDecelerationVisible), typeof(bool));
            ModelType = (ModelType)info.GetValue(nameof(ModelType), typeof(ModelType));
        }

        /// <summary>
        /// Returns a new profile whose Movements comes from CloneList on the current list and whose
        /// flags and model type are copied by value.
        /// </summary>
        public MotionProfile Clone()
        {
            return new MotionProfile
                       {
                           Movements = Movements.CloneList(),
                           IsValid = this.IsValid,
                           IsValidated = this.IsValidated,
                           IsDecelerationVisible = this.IsDecelerationVisible,
                           ModelType = this.ModelType
                       };
        }

        /// <summary>
        /// Writes the same five keys the serialization constructor reads; a null info is rejected
        /// before anything is written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(Movements), Movements, typeof(List<MotionProfileMovement>));
            info.AddValue(nameof(IsValid), IsValid, typeof(bool));
            info.AddValue(nameof(IsValidated), IsValidated, typeof(bool));
            info.AddValue(nameof(IsDecelerationVisible), IsDecelerationVisible, typeof(bool));
            info.AddValue(nameof(ModelType), ModelType, typeof(ModelType));
        }

        /// <summary>
        /// Compares the movement count and IsDecelerationVisible first, then walks both lists in
        /// step and stops at the first movement that differs in any listed field. Unlike Equals it
        /// ignores IsValid, IsValidated and ModelType, so two profiles differing only in those
        /// still count as equal here. o must not be null, since its Movements is read at once.
        /// </summary>
        public bool ValueEquals(MotionProfile o)
        {
            if (o.Movements.Count != this.Movements.Count)
            {
                return false;
            }

            if (o.IsDecelerationVisible != this.IsDecelerationVisible)
            {
                return false;
            }

            // The count check above guarantees that o.Movements has an entry at every index i used
            // here.
            for (int i = 0; i < this.Movements.Count; i++)
            {
                var mov1 = this.Movements[i];
                var mov2 = o.Movements[i];
                // Key, Index, SumOfPins and RoundingType use !=, Name and the flags from
                // BrakeInPause to IsBackWard use Equals, and each measured quantity uses its own
                // ValueEquals; the final HasDifferentNaN call adds a check on the NaN state of the
                // quantities' Value.
                if ((mov1.Key != mov2.Key) ||
                    (mov1.Index != mov2.Index) ||
                    (mov1.SumOfPins != mov2.SumOfPins) ||
                    (mov1.RoundingType != mov2.RoundingType) ||
                    (!mov1.Name.Equals(mov2.Name)) ||
                    (!mov1.MaxVelocity.ValueEquals(mov2.MaxVelocity)) ||
                    (!mov1.Acceleration.ValueEquals(mov2.Acceleration)) ||
                    (!mov1.Distance.ValueEquals(mov2.Distance)) ||
                    (!mov1.Position.ValueEquals(mov2.Position)) ||
                    (!mov1.ConstantTime.ValueEquals(mov2.ConstantTime)) ||
                    (!mov1.Duration.ValueEquals(mov2.Duration)) ||
                    (!mov1.PauseTime.ValueEquals(mov2.PauseTime)) ||
                    (!mov1.CumulatedTime.ValueEquals(mov2.CumulatedTime)) ||
                    (!mov1.Deceleration.ValueEquals(mov2.Deceleration)) ||
                    (!mov1.AccelerationTime.ValueEquals(mov2.AccelerationTime)) ||
                    (!mov1.Jerk.ValueEquals(mov2.Jerk)) ||
                    (!mov1.RoundingTime.ValueEquals(mov2.RoundingTime)) ||
                    (!mov1.DecelerationTime.ValueEquals(mov2.DecelerationTime)) ||
                    (!mov1.AdditionalMass.ValueEquals(mov2.AdditionalMass)) ||
                    (!mov1.AdditionalForce.ValueEquals(mov2.AdditionalForce)) ||
                    (!mov1.AdditionalInertia.ValueEquals(mov2.AdditionalInertia)) ||
                    (!mov1.AdditionalTorque.ValueEquals(mov2.AdditionalTorque)) ||
                    (!mov1.AdditionalAngle.ValueEquals(mov2.AdditionalAngle)) ||
                    (!mov1.AdditionalForceByMotor.ValueEquals(mov2.AdditionalForceByMotor)) ||
                    (!mov1.BrakeInPause.Equals(mov2.BrakeInPause)) ||
                    (!mov1.Trapezoid.Equals(mov2.Trapezoid)) ||
                    (!mov1.Triangle.Equals(mov2.Triangle)) ||
                    (!mov1.Stepwise.Equals(mov2.Stepwise)) ||
                    (!mov1.IsBackWard.Equals(mov2.IsBackWard)) ||
                    this.HasDifferentNaN(mov1, mov2))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when any listed quantity has a NaN Value on thisMovement but a non-NaN
        /// Value on otherMovement; for example a MaxVelocity of NaN against 2.0 gives true, while
        /// NaN against NaN or 2.0 against 2.0 gives false.
        /// </summary>
        private bool HasDifferentNaN(MotionProfileMovement thisMovement, MotionProfileMovement otherMovement)
        {
            if (((double.IsNaN(thisMovement.MaxVelocity.Value) && !double.IsNaN(otherMovement.MaxVelocity.Value)) ||
                 (double.IsNaN(thisMovement.Acceleration.Value) && !double.IsNaN(otherMovement.Acceleration.Value)) ||
                 (double.IsNaN(thisMovement.Jerk.Value) && !double.IsNaN(otherMovement.Jerk.Value)) ||
                 (double.IsNaN(thisMovement.RoundingTime.Value) && !double.IsNaN(otherMovement.RoundingTime.Value)) ||
                 (double.IsNaN(thisMovement.Distance.Value) && !double.IsNaN(otherMovement.Distance.Value)) ||
                 (double.IsNaN(thisMovement.Position.Value) && !double.IsNaN(otherMovement.Position.Value)) ||
                 (double.IsNaN(thisMovement.ConstantTime.Value) && !double.IsNaN(otherMovement.ConstantTime.Value)) ||
                 (double.IsNaN(thisMovement.Duration.Value) && !double.IsNaN(otherMovement.Duration.Value)) ||
                 (double.IsNaN(thisMovement.PauseTime.Value) && !double.IsNaN(otherMovement.PauseTime.Value)) ||
                 (double.IsNaN(thisMovement.CumulatedTime.Value) && !double.IsNaN(otherMovement.CumulatedTime.Value)) ||
                 (double.IsNaN(thisMovement.Deceleration.Value) && !double.IsNaN(otherMovement.Deceleration.Value)) ||
                 (double.IsNaN(thisMovement.AccelerationTime.Value) && !double.IsNaN(otherMovement.AccelerationTime.Value)) ||
                 (double.IsNaN(thisMovement.DecelerationTime.Value) && !double.IsNaN(otherMovement.DecelerationTime.Value)) ||
                 (double.IsNaN(thisMovement.AdditionalMass.Value) && !double.IsNaN(otherMovement.AdditionalMass.Value)) ||
                 (double.IsNaN(thisMovement.AdditionalForce.Value) && !double.IsNaN(otherMovement.AdditionalForce.Value)) ||
                 (double.IsNaN(thisMovement.AdditionalInertia.Value) && !double.IsNaN(otherMovement.AdditionalInertia.Value)) ||
                 (double.IsNaN(thisMovement.AdditionalTorque.Value) && !double.IsNaN(otherMovement.AdditionalTorque.Value)) ||
                 (double.IsNaN(thisMovement.AdditionalAngle.Value) && !double.IsNaN(otherMovement.AdditionalAngle.Value)) ||
                 (double.IsNaN(thisMovement.AdditionalForceByMotor.Value) && !double.IsNaN(otherMovement.AdditionalForceByMotor.Value))))
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as MotionProfile);
        }

        /// <summary>
        /// Null yields false; the movement lists are compared with SequenceEqualSafe and the other
        /// properties with ==, the same set GetHashCode uses.
        /// </summary>
        public bool Equals(MotionProfile? other)
        {
            return other != null &&
                   IsValid == other.IsValid &&
                   IsValidated == other.IsValidated &&
                   IsDecelerationVisible == other.IsDecelerationVisible &&
                   Movements.SequenceEqualSafe(other.Movements) &&
                   ModelType == other.ModelType;
        }

        /// <summary>
        /// Combines the same five properties Equals compares, hashing the list through
        /// GetEnumerableHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                IsValid,
                IsValidated,
                IsDecelerationVisible,
                Movements.GetEnumerableHashCode(),
                ModelType);
        }
    }
}
