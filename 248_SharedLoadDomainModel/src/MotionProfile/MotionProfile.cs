/*
 * Holds an ordered list of movements together with validity flags, a deceleration-visibility flag
 * and a model type, and supports cloning, ISerializable-based serialization and two kinds of
 * comparison. GetObjectData writes five named entries and the serialization constructor reads the
 * same names back, so the two must change together. Equals compares every member, movements
 * through SequenceEqualSafe, while ValueEquals compares only the movement count, the deceleration
 * flag and a long list of individual movement fields, plus a NaN check. AdditionalOption is a
 * small id and checked-flag pair with value equality.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainModel.MotionProfile;

[Serializable]
public class MotionProfile : ICloneable<MotionProfile>, ISerializable, IEquatable<MotionProfile>
{
    public List<MotionProfileMovement> Movements { get; set; }

    public bool IsValid { get; set; }

    public bool IsValidated { get; set; }

    public bool IsDecelerationVisible { get; set; }
    public ModelType ModelType { get; set; }

    /// <summary>
    /// A new profile starts with no movements, valid but not yet validated, deceleration hidden and
    /// model type Undefined.
    /// </summary>
    public MotionProfile()
    {
        Movements = new List<MotionProfileMovement>();
        IsValid = true;
        IsValidated = false;
        IsDecelerationVisible = false;
        ModelType = ModelType.Undefined;
    }

    /// <summary>
    /// Deserialization constructor used through ISerializable; each GetValue throws
    /// SerializationException when its key is absent, so data lacking any of the five names written
    /// by GetObjectData cannot be read.
    /// </summary>
    public MotionProfile(SerializationInfo info, StreamingContext context)
    {
        Movements = (List<MotionProfileMovement>)info.GetValue("Movements", typeof(List<MotionProfileMovement>));
        IsValid = (bool)info.GetValue("IsValid", typeof(bool));
        IsValidated = (bool)info.GetValue("IsValidated", typeof(bool));
        IsDecelerationVisible = (bool)info.GetValue("IsDecelerationVisible", typeof(bool));
        ModelType = (ModelType)info.GetValue("ModelType", typeof(ModelType));
    }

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
        // Key names and declared types here must match the ones the serialization constructor
        // reads, or deserialization fails for that entry.
        info.AddValue("Movements", Movements, typeof(List<MotionProfileMovement>));
        info.AddValue("IsValid", IsValid, typeof(bool));
        info.AddValue("IsValidated", IsValidated, typeof(bool));
        info.AddValue("IsDecelerationVisible", IsDecelerationVisible, typeof(bool));
        info.AddValue("ModelType", ModelType, typeof(ModelType));
    }

    /// <summary>
    /// Compares two profiles by content without looking at IsValid, IsValidated or ModelType,
    /// unlike Equals. o, both movement lists and each movement's Name on this side must be
    /// non-null, as they are dereferenced without checks.
    /// </summary>
    public bool ValueEquals(MotionProfile o)
    {
        // Checking the counts first lets the loop below index o.Movements with the same index as
        // Movements without going out of range.
        if (o.Movements.Count != Movements.Count)
        {
            return false;
        }

        if (o.IsDecelerationVisible != IsDecelerationVisible)
        {
            return false;
        }

        // Movements are matched by position, so the same movements in a different order make the
        // profiles unequal.
        for (int index = 0; index < Movements.Count; index++)
        {
            var movement = Movements[index];
            var oMovement = o.Movements[index];
            // The conditions are evaluated left to right and the first difference ends the
            // comparison; quantity fields use their own ValueEquals, while keys, indices, enums
            // and flags use == or Equals.
            if (movement.Key != oMovement.Key ||
                movement.Index != oMovement.Index ||
                movement.SumOfPins != oMovement.SumOfPins ||
                movement.RoundingType != oMovement.RoundingType ||
                !movement.Name.Equals(oMovement.Name) ||
                !movement.MaxVelocity.ValueEquals(oMovement.MaxVelocity) ||
                !movement.Acceleration.ValueEquals(oMovement.Acceleration) ||
                !movement.Distance.ValueEquals(oMovement.Distance) ||
                !movement.Position.ValueEquals(oMovement.Position) ||
                !movement.ConstantTime.ValueEquals(oMovement.ConstantTime) ||
                !movement.Duration.ValueEquals(oMovement.Duration) ||
                !movement.PauseTime.ValueEquals(oMovement.PauseTime) ||
                movement.PauseType != oMovement.PauseType ||
                !movement.CumulatedTime.ValueEquals(oMovement.CumulatedTime) ||
                !movement.Deceleration.ValueEquals(oMovement.Deceleration) ||
                !movement.AccelerationTime.ValueEquals(oMovement.AccelerationTime) ||
                !movement.Jerk.ValueEquals(oMovement.Jerk) ||
                !movement.RoundingTime.ValueEquals(oMovement.RoundingTime) ||
                !movement.DecelerationTime.ValueEquals(oMovement.DecelerationTime) ||
                !movement.AdditionalMass.ValueEquals(oMovement.AdditionalMass) ||
                !movement.PolarDistance.ValueEquals(oMovement.PolarDistance) ||
                !movement.PolarAngle.ValueEquals(oMovement.PolarAngle) ||
                !movement.AdditionalForce.ValueEquals(oMovement.AdditionalForce) ||
                !movement.AdditionalInertia.ValueEquals(oMovement.AdditionalInertia) ||
                !movement.AdditionalTorque.ValueEquals(oMovement.AdditionalTorque) ||
                !movement.AdditionalAngle.ValueEquals(oMovement.AdditionalAngle) ||
                !movement.PauseType.Equals(oMovement.PauseType) ||
                !movement.Trapezoid.Equals(oMovement.Trapezoid) ||
                !movement.Triangle.Equals(oMovement.Triangle) ||
                !movement.Stepwise.Equals(oMovement.Stepwise) ||
                !movement.IsBackWard.Equals(oMovement.IsBackWard) ||
                HasDifferentNaN(movement, oMovement)
                )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true when any of twenty quantities is NaN in this movement but not in the other. It
    /// checks only that direction: MaxVelocity NaN here and 3 in the other gives true, but 3 here
    /// and NaN there gives false.
    /// </summary>
    private bool HasDifferentNaN(MotionProfileMovement thisMovement, MotionProfileMovement otherMovement)
    {
        return (double.IsNaN(thisMovement.MaxVelocity.Value) && !double.IsNaN(otherMovement.MaxVelocity.Value)) ||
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
               (double.IsNaN(thisMovement.PolarDistance.Value) && !double.IsNaN(otherMovement.PolarDistance.Value)) ||
               (double.IsNaN(thisMovement.PolarAngle.Value) && !double.IsNaN(otherMovement.PolarAngle.Value)) ||
               (double.IsNaN(thisMovement.AdditionalForce.Value) && !double.IsNaN(otherMovement.AdditionalForce.Value)) ||
               (double.IsNaN(thisMovement.AdditionalInertia.Value) && !double.IsNaN(otherMovement.AdditionalInertia.Value)) ||
               (double.IsNaN(thisMovement.AdditionalTorque.Value) && !double.IsNaN(otherMovement.AdditionalTorque.Value)) ||
               (double.IsNaN(thisMovement.AdditionalAngle.Value) && !double.IsNaN(otherMovement.AdditionalAngle.Value));
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as MotionProfile);
    }
    
    public bool Equals(MotionProfile other)
    {
        // Stricter than ValueEquals: the validity flags and model type must also match, and the
        // movement lists are compared in order through SequenceEqualSafe.
        return other != null && 
               IsValid == other.IsValid && 
               IsValidated == other.IsValidated && 
               IsDecelerationVisible == other.IsDecelerationVisible &&
               Movements.SequenceEqualSafe(other.Movements) &&
               ModelType == other.ModelType;
    }
    
    public override int GetHashCode()
    {
        // Hashes the same five members Equals compares, with the movement list reduced to one
        // value by GetEnumerableHashCode.
        return HashCode.Combine(IsValid, IsValidated, IsDecelerationVisible, Movements.GetEnumerableHashCode(), ModelType);
    }
}

/// <summary>
/// Serializable option identified by Id with a checked state; two options are equal only when both
/// of these match.
/// </summary>
[Serializable]
public class AdditionalOption : IEquatable<AdditionalOption>
{
    public string Id { get; set; }
    public bool Checked { get; set; }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as AdditionalOption);
    }
    
    public bool Equals(AdditionalOption other)
    {
        // string.Equals on two strings is ordinal and case-sensitive and treats two null ids as
        // equal.
        return other != null && 
               string.Equals(Id, other.Id) && Checked == other.Checked;
    }
    
    public override int GetHashCode()
    {
        // HashCode.Combine accepts a null Id, so an option without an id still hashes.
        return HashCode.Combine(Id, Checked);
    }
}
