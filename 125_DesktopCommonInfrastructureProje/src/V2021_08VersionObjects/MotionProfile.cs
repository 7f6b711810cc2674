/*
 * Holds an ordered list of movements plus three flags, and gives it copying, named-entry binary
 * serialization and two kinds of comparison. Equals and GetHashCode use all four properties, so
 * they agree with each other. ValueEquals is a looser check: it ignores IsValid and IsValidated
 * and compares movements pairwise by position, with HasDifferentNaN as the last test for each
 * pair. The serialization constructor and GetObjectData must use the same four entry names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_08VersionObjects
{
    /// <summary>
    /// As an ISerializable type, the formatter calls GetObjectData to write it and the
    /// (SerializationInfo, StreamingContext) constructor to read it back, rather than copying
    /// fields by reflection.
    /// </summary>
    [Serializable]
    public class MotionProfile : Shared.Common.DomainModel.ICloneable<MotionProfile>, ISerializable, IEquatable<MotionProfile>
    {
        public List<MotionProfileMovement> Movements { get; set; }
        public bool IsValid { get; set; }
        public bool IsValidated { get; set; }
        public bool IsDecelerationVisible { get; set; }

        /// <summary>
        /// Movements starts as an empty, non-null list, so ValueEquals can read Movements.Count at
        /// once. A new profile counts as valid but not yet validated.
        /// </summary>
        public MotionProfile()
        {
            Movements = new List<MotionProfileMovement>();
            IsValid = true;
            IsValidated = false;
            IsDecelerationVisible = false;
        }

        /// <summary>
        /// Reads back the four entries GetObjectData writes. SerializationInfo.GetValue throws
        /// SerializationException for a missing name, so data without any one of these entries
        /// can't be read here.
        /// </summary>
        public MotionProfile(SerializationInfo info, StreamingContext context)
        {
            Movements = (List<MotionProfileMovement>)info.GetValue("Movements", typeof(List<MotionProfileMovement>));
            IsValid = (bool)info.GetValue("IsValid", typeof(bool));
            IsValidated = (bool)info.GetValue("IsValidated", typeof(bool));
            IsDecelerationVisible = (bool)info.GetValue("IsDecelerationVisible", typeof(bool));
        }

        #region Implementation of ICloneable

        /// <summary>
        /// The three booleans are copied by value, and Movements is set to whatever CloneList
        /// returns for the current list.
        /// </summary>
        public MotionProfile Clone()
        {
            return new MotionProfile
            {
                Movements = Movements.CloneList(),
                IsValid = IsValid,
                IsValidated = IsValidated,
                IsDecelerationVisible = IsDecelerationVisible
            };
        }

        #endregion

        /// <summary>
        /// Writes the four properties under the names the serialization constructor reads. A null
        /// info is rejected before anything is written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("Movements", Movements, typeof(List<MotionProfileMovement>));
            info.AddValue("IsValid", IsValid, typeof(bool));
            info.AddValue("IsValidated", IsValidated, typeof(bool));
            info.AddValue("IsDecelerationVisible", IsDecelerationVisible, typeof(bool));
        }

        /// <summary>
        /// Compares content rather than every property: the lists must have the same length and
        /// match pair by pair, and IsDecelerationVisible must match. o must be non-null, since
        /// o.Movements.Count is read with no check. Two empty lists with the same
        /// IsDecelerationVisible compare equal.
        /// </summary>
        public bool ValueEquals(MotionProfile o)
        {
            if (o.Movements.Count != Movements.Count) { return false; }
            if (o.IsDecelerationVisible != IsDecelerationVisible) { return false; }
            // Movements are paired by list position, not by Key, so the same movements in a
            // different order compare unequal. The first mismatching pair returns false.
            for (int i = 0; i < Movements.Count; i++)
            {
                var localMovement = Movements[i];
                var otherMovement = o.Movements[i];

                // Plain members are compared with != and Name with Equals, pinnable numbers with
                // their own ValueEquals and pinnable flags with Equals. Because || stops at the
                // first true, HasDifferentNaN runs only when every earlier comparison matched.
                if (localMovement.Key != otherMovement.Key ||
                   localMovement.Index != otherMovement.Index ||
                   localMovement.SumOfPins != otherMovement.SumOfPins ||
                   localMovement.RoundingType != otherMovement.RoundingType ||
                   !localMovement.Name.Equals(otherMovement.Name) ||
                   !localMovement.MaxVelocity.ValueEquals(otherMovement.MaxVelocity) ||
                   !localMovement.Acceleration.ValueEquals(otherMovement.Acceleration) ||
                   !localMovement.Distance.ValueEquals(otherMovement.Distance) ||
                   !localMovement.Position.ValueEquals(otherMovement.Position) ||
                   !localMovement.ConstantTime.ValueEquals(otherMovement.ConstantTime) ||
                   !localMovement.Duration.ValueEquals(otherMovement.Duration) ||
                   !localMovement.PauseTime.ValueEquals(otherMovement.PauseTime) ||
                   !localMovement.CumulatedTime.ValueEquals(otherMovement.CumulatedTime) ||
                   !localMovement.Deceleration.ValueEquals(otherMovement.Deceleration) ||
                   !localMovement.AccelerationTime.ValueEquals(otherMovement.AccelerationTime) ||
                   !localMovement.Jerk.ValueEquals(otherMovement.Jerk) ||
                   !localMovement.RoundingTime.ValueEquals(otherMovement.RoundingTime) ||
                   !localMovement.DecelerationTime.ValueEquals(otherMovement.DecelerationTime) ||
                   !localMovement.AdditionalMass.ValueEquals(otherMovement.AdditionalMass) ||
                   !localMovement.AdditionalForce.ValueEquals(otherMovement.AdditionalForce) ||
                   !localMovement.AdditionalInertia.ValueEquals(otherMovement.AdditionalInertia) ||
                   !localMovement.AdditionalTorque.ValueEquals(otherMovement.AdditionalTorque) ||
                   !localMovement.AdditionalAngle.ValueEquals(otherMovement.AdditionalAngle) ||
                   !localMovement.BrakeInPause.Equals(otherMovement.BrakeInPause) ||
                   !localMovement.Trapezoid.Equals(otherMovement.Trapezoid) ||
                   !localMovement.Triangle.Equals(otherMovement.Triangle) ||
                   !localMovement.IsBackWard.Equals(otherMovement.IsBackWard) ||
                   HasDifferentNaN(localMovement, otherMovement)
                )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when any of the eighteen numeric values that ValueEquals compares is NaN on
        /// thisMovement but not on otherMovement. The test is one-way: MaxVelocity NaN here and 5.0
        /// there gives true, so ValueEquals returns false. The reverse, 5.0 here and NaN there, is
        /// not flagged by this method and rests on the earlier ValueEquals calls.
        /// </summary>
        private bool HasDifferentNaN(MotionProfileMovement thisMovement, MotionProfileMovement otherMovement)
        {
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
                double.IsNaN(thisMovement.AdditionalAngle.Value) && !double.IsNaN(otherMovement.AdditionalAngle.Value)
               )
            {
                return true;
            }
            return false;
        }

        #region Implementation of IEquatable<MotionProfile>

        /// <summary>
        /// Null, or any object that is not a MotionProfile, becomes null through as and so compares
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as MotionProfile);
        }

        /// <summary>
        /// Unlike ValueEquals, this compares all four properties, with SequenceEqualSafe deciding
        /// the list part.
        /// </summary>
        public bool Equals(MotionProfile other)
        {
            return other != null &&
                   IsValid == other.IsValid &&
                   IsValidated == other.IsValidated &&
                   IsDecelerationVisible == other.IsDecelerationVisible &&
                   Movements.SequenceEqualSafe(other.Movements);
        }

        /// <summary>
        /// Combines the same four properties that Equals compares, so equal profiles hash alike.
        /// Every property is settable, so the hash changes when a profile is edited; don't edit one
        /// while it is a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(IsValid, IsValidated, IsDecelerationVisible, Movements.GetEnumerableHashCode());
        }

        #endregion
    }
}
