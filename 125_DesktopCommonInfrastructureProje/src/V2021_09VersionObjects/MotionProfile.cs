/*
 * Holds an ordered list of motion movements plus three flags, and supports copying, custom binary
 * serialization and two kinds of comparison. The serialization constructor reads back by key
 * exactly the four entries that GetObjectData writes, so the two must always use the same names.
 * Equals and GetHashCode cover all four members, including both validity flags, and delegate the
 * list comparison and list hashing to helper extensions. ValueEquals is a looser content check: it
 * ignores IsValid and IsValidated, compares movements pairwise by position field by field, and
 * finishes each pair with a NaN check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_09VersionObjects;

[Serializable]
public class MotionProfile : ICloneable<MotionProfile>, ISerializable, IEquatable<MotionProfile>
{
    /// <summary>
    /// Order is significant: ValueEquals pairs movements by index, so two profiles holding the same
    /// movements in a different order are not value-equal.
    /// </summary>
    public List<MotionProfileMovement> Movements { get; set; }

    public bool IsValid { get; set; }

    public bool IsValidated { get; set; }

    public bool IsDecelerationVisible { get; set; }

    /// <summary>
    /// Starts as an empty, valid profile that has not been validated yet and has deceleration
    /// hidden.
    /// </summary>
    public MotionProfile()
    {
        Movements = new List<MotionProfileMovement>();
        IsValid = true;
        IsValidated = false;
        IsDecelerationVisible = false;
    }

    /// <summary>
    /// Called by the formatter during deserialization; each key must match one written in
    /// GetObjectData, and SerializationInfo.GetValue throws SerializationException when a key is
    /// absent.
    /// </summary>
    public MotionProfile(SerializationInfo info, StreamingContext context)
    {
        Movements = (List<MotionProfileMovement>)info.GetValue("Movements", typeof(List<MotionProfileMovement>));
        IsValid = (bool)info.GetValue("IsValid", typeof(bool));
        IsValidated = (bool)info.GetValue("IsValidated", typeof(bool));
        IsDecelerationVisible = (bool)info.GetValue("IsDecelerationVisible", typeof(bool));
    }

    /// <summary>
    /// The three flags are copied by value, while the list goes through CloneList instead of being
    /// assigned directly.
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

    /// <summary>
    /// A null info is rejected before anything is written; each value is stored with its declared
    /// type so the constructor can cast it back.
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
    /// Requires a non-null argument, because o.Movements is read at once; unlike Equals, the
    /// validity flags are not compared, so two profiles that differ only in IsValid or IsValidated
    /// are value-equal but not Equals.
    /// </summary>
    public bool ValueEquals(MotionProfile o)
    {
        // The count check comes first, so the loop below can index o.Movements with the same i
        // without going out of range.
        if (o.Movements.Count != Movements.Count)
        {
            return false;
        }

        if (o.IsDecelerationVisible != IsDecelerationVisible)
        {
            return false;
        }

        // Returns false at the first mismatching field of the first mismatching movement; true
        // needs every pair to pass every check.
        for (var i = 0; i < Movements.Count; i++)
        {
            var thisMovement = Movements[i];
            var otherMovement = o.Movements[i];

            if (thisMovement.Key != otherMovement.Key)
            {
                return false;
            }

            if (thisMovement.Index != otherMovement.Index)
            {
                return false;
            }
            
            if (thisMovement.SumOfPins != otherMovement.SumOfPins)
            {
                return false;
            }

            if (thisMovement.RoundingType != otherMovement.RoundingType)
            {
                return false;
            }

            // Uses the instance Equals, so this movement's Name must be non-null.
            if (!thisMovement.Name.Equals(otherMovement.Name))
            {
                return false;
            }

            // Each measured quantity is compared through its own ValueEquals, not through
            // reference or default equality.
            if (!thisMovement.MaxVelocity.ValueEquals(otherMovement.MaxVelocity))
            {
                return false;
            }

            if (!thisMovement.Acceleration.ValueEquals(otherMovement.Acceleration))
            {
                return false;
            }
            
            if (!thisMovement.Distance.ValueEquals(otherMovement.Distance))
            {
                return false;
            }
            
            if (!thisMovement.Position.ValueEquals(otherMovement.Position))
            {
                return false;
            }
            
            if (!thisMovement.ConstantTime.ValueEquals(otherMovement.ConstantTime))
            {
                return false;
            }
            
            if (!thisMovement.Duration.ValueEquals(otherMovement.Duration))
            {
                return false;
            }
            
            if (!thisMovement.PauseTime.ValueEquals(otherMovement.PauseTime))
            {
                return false;
            }
            
            if (!thisMovement.CumulatedTime.ValueEquals(otherMovement.CumulatedTime))
            {
                return false;
            }

            if (!thisMovement.Deceleration.ValueEquals(otherMovement.Deceleration))
            {
                return false;
            }

            if (!thisMovement.AccelerationTime.ValueEquals(otherMovement.AccelerationTime))
            {
                return false;
            }
            
            if (!thisMovement.Jerk.ValueEquals(otherMovement.Jerk))
            {
                return false;
            }

            if (!thisMovement.RoundingTime.ValueEquals(otherMovement.RoundingTime))
            {
                return false;
            }

            if (!thisMovement.DecelerationTime.ValueEquals(otherMovement.DecelerationTime))
            {
                return false;
            }
            
            if (!thisMovement.AdditionalMass.ValueEquals(otherMovement.AdditionalMass))
            {
                return false;
            }
            
            if (!thisMovement.AdditionalForce.ValueEquals(otherMovement.AdditionalForce))
            {
                return false;
            }
            
            if (!thisMovement.AdditionalInertia.ValueEquals(otherMovement.AdditionalInertia))
            {
                return false;
            }
            
            if (!thisMovement.AdditionalTorque.ValueEquals(otherMovement.AdditionalTorque))
            {
                return false;
            }
            
            if (!thisMovement.AdditionalAngle.ValueEquals(otherMovement.AdditionalAngle))
            {
                return false;
            }
            
            if (!thisMovement.BrakeInPause.Equals(otherMovement.BrakeInPause))
            {
                return false;
            }

            if (!thisMovement.Trapezoid.Equals(otherMovement.Trapezoid))
            {
                return false;
            }
            
            if (!thisMovement.Triangle.Equals(otherMovement.Triangle))
            {
                return false;
            }
            
            if (!thisMovement.Stepwise.Equals(otherMovement.Stepwise))
            {
                return false;
            }

            if (!thisMovement.IsBackWard.Equals(otherMovement.IsBackWard))
            {
                return false;
            }

            // Runs only after every field check has passed, as an extra filter on the Value parts
            // of the measured quantities.
            if (HasDifferentNaN(thisMovement, otherMovement))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true when any of the eighteen listed quantities has a NaN Value on this side but not
    /// on the other; the test is one-directional, so with this Jerk.Value = NaN and other
    /// Jerk.Value = 2.0 it returns true, but with the sides swapped this expression alone yields
    /// false.
    /// </summary>
    private bool HasDifferentNaN(MotionProfileMovement thisMovement, MotionProfileMovement otherMovement)
    {
        if ((double.IsNaN(thisMovement.MaxVelocity.Value) && !double.IsNaN(otherMovement.MaxVelocity.Value)) ||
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
            (double.IsNaN(thisMovement.AdditionalMass.Value) && !double.IsNaN(otherMovement.AdditionalMass.Value))  ||
            (double.IsNaN(thisMovement.AdditionalForce.Value) && !double.IsNaN(otherMovement.AdditionalForce.Value)) ||
            (double.IsNaN(thisMovement.AdditionalInertia.Value) && !double.IsNaN(otherMovement.AdditionalInertia.Value)) ||
            (double.IsNaN(thisMovement.AdditionalTorque.Value) && !double.IsNaN(otherMovement.AdditionalTorque.Value)) ||
            (double.IsNaN(thisMovement.AdditionalAngle.Value) && !double.IsNaN(otherMovement.AdditionalAngle.Value)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The as-cast turns null or any other type into null, which the typed overload answers with
    /// false.
    /// </summary>
    public override bool Equals(object obj)
    {
        return Equals(obj as MotionProfile);
    }

    /// <summary>
    /// Stricter than ValueEquals: the validity flags count, and the movement lists are compared
    /// through SequenceEqualSafe.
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
    /// Combines the same four members that Equals compares, with the list reduced to one value by
    /// GetEnumerableHashCode.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(IsValid, IsValidated, IsDecelerationVisible, Movements.GetEnumerableHashCode());
}
