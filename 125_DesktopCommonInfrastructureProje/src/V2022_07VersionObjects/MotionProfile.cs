/*
 * Holds a snapshot of a motion profile used during project migration: a list of movements plus
 * validity flags, deceleration visibility and a model type. It round-trips through .NET
 * serialization: GetObjectData writes five named entries, and the special constructor reads the
 * same names back with matching types. Clone builds a new instance, running the movement list
 * through CloneList. There are two separate comparisons. Equals and GetHashCode cover all five
 * properties, while ValueEquals compares only the movements and deceleration visibility, field by
 * field, and also rejects pairs where a value is NaN on one side only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared.Common.DomainModel;
using System.Runtime.Serialization;

using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_07VersionObjects;

/// <summary>
/// With [Serializable] and ISerializable, the formatter calls GetObjectData to write and the
/// (SerializationInfo, StreamingContext) constructor to read. Both sides key each entry on nameof
/// of its property, so renaming a property changes the stored key and stops older data from being
/// read.
/// </summary>
[Serializable]
public class MotionProfile : ICloneable<MotionProfile>, ISerializable, IEquatable<MotionProfile>
{
	#region Public Properties

	public List<MotionProfileMovement> Movements              { get; set; }
	public bool                        IsValid                { get; set; }
	public bool                        IsValidated            { get; set; }
	public bool                        IsDecelerationVisible  { get; set; }
	public ModelType                   ModelType              { get; set; }

	#endregion

	#region Constructor

	/// <summary>
	/// The list starts empty rather than null, so ValueEquals, Clone and serialization can use
	/// Count and the list directly. A new profile counts as valid but not yet validated.
	/// </summary>
	public MotionProfile()
	{
		Movements             = new List<MotionProfileMovement>();
		IsValid               = true;
		IsValidated           = false;
		IsDecelerationVisible = false;
		ModelType             = default;
	}

	/// <summary>
	///     The special constructor is used to deserialize values.
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	public MotionProfile(SerializationInfo info,
	                     StreamingContext context)
	{
		// SerializationInfo.GetValue throws a SerializationException when a name is absent, so
		// data missing any one of these five entries cannot be read by this constructor.
		Movements = (List<MotionProfileMovement>)info.GetValue(nameof(Movements),
		                                                       typeof(List<MotionProfileMovement>));

		IsValid = (bool)info.GetValue(nameof(IsValid),
		                              typeof(bool));

		IsValidated = (bool)info.GetValue(nameof(IsValidated),
		                                  typeof(bool));

		IsDecelerationVisible = (bool)info.GetValue(nameof(IsDecelerationVisible),
		                                            typeof(bool));

		ModelType = (ModelType)info.GetValue(nameof(ModelType),
		                                     typeof(ModelType));
	}

	#endregion

	#region ICloneable Member

	public MotionProfile Clone()
	{
		return new MotionProfile
		       {
			       Movements             = Movements.CloneList(),
			       IsValid               = IsValid,
			       IsValidated           = IsValidated,
			       IsDecelerationVisible = IsDecelerationVisible,
			       ModelType             = ModelType
		       };
	}

	#endregion

	#region ISerializable Member

	public void GetObjectData(SerializationInfo info,
	                          StreamingContext context)
	{
		// This check rejects a null info before any AddValue call, so nothing is half-written.
		if (info == null)
		{
			throw new ArgumentNullException(nameof(info));
		}

		info.AddValue(nameof(Movements),
		              Movements,
		              typeof(List<MotionProfileMovement>));

		info.AddValue(nameof(IsValid),
		              IsValid,
		              typeof(bool));

		info.AddValue(nameof(IsValidated),
		              IsValidated,
		              typeof(bool));

		info.AddValue(nameof(IsDecelerationVisible),
		              IsDecelerationVisible,
		              typeof(bool));

		info.AddValue(nameof(ModelType),
		              ModelType,
		              typeof(ModelType));
	}
	#endregion

	#region public Methods


	/// <summary>
	/// Here o must not be null, because it is dereferenced on the first line. IsValid, IsValidated
	/// and ModelType are ignored. For example, two profiles with identical movements that differ
	/// only in IsValid give true here but false from Equals.
	/// </summary>
	public bool ValueEquals(MotionProfile o)
	{
		if (o.Movements.Count != Movements.Count)
		{
			return false;
		}

		if (o.IsDecelerationVisible != IsDecelerationVisible)
		{
			return false;
		}

		// Movements are paired by position, so the same movements in a different order compare as
		// unequal. The earlier Count check keeps o.Movements[i] in range.
		for (var i = 0; i < Movements.Count; i++)
		{
			var     thisMovement  = Movements[i];
			var     otherMovement = o.Movements[i];
			// Integer-like fields are compared with ==, Name and the flags with Equals, and the
			// pinnable quantities with their own ValueEquals. The && chain stops at the first
			// mismatch.
			var nullableDoubleComparisonResult =
					   thisMovement.Key == otherMovement.Key
					&& thisMovement.Index == otherMovement.Index
					&& thisMovement.SumOfPins == otherMovement.SumOfPins
					&& thisMovement.RoundingType == otherMovement.RoundingType
					&& thisMovement.Name.Equals(otherMovement.Name)
					&& thisMovement.MaxVelocity.ValueEquals(otherMovement.MaxVelocity)
					&& thisMovement.Acceleration.ValueEquals(otherMovement.Acceleration)
					&& thisMovement.Distance.ValueEquals(otherMovement.Distance)
					&& thisMovement.Position.ValueEquals(otherMovement.Position)
					&& thisMovement.ConstantTime.ValueEquals(otherMovement.ConstantTime)
					&& thisMovement.Duration.ValueEquals(otherMovement.Duration)
					&& thisMovement.PauseTime.ValueEquals(otherMovement.PauseTime)
					&& thisMovement.CumulatedTime.ValueEquals(otherMovement.CumulatedTime)
					&& thisMovement.Deceleration.ValueEquals(otherMovement.Deceleration)
					&& thisMovement.AccelerationTime.ValueEquals(otherMovement.AccelerationTime)
					&& thisMovement.Jerk.ValueEquals(otherMovement.Jerk)
					&& thisMovement.RoundingTime.ValueEquals(otherMovement.RoundingTime)
					&& thisMovement.DecelerationTime.ValueEquals(otherMovement.DecelerationTime)
					&& thisMovement.AdditionalMass.ValueEquals(otherMovement.AdditionalMass)
					&& thisMovement.AdditionalForce.ValueEquals(otherMovement.AdditionalForce)
					&& thisMovement.AdditionalInertia.ValueEquals(otherMovement.AdditionalInertia)
					&& thisMovement.AdditionalTorque.ValueEquals(otherMovement.AdditionalTorque)
					&& thisMovement.AdditionalAngle.ValueEquals(otherMovement.AdditionalAngle)
					&& thisMovement.BrakeInPause.Equals(otherMovement.BrakeInPause)
					&& thisMovement.Trapezoid.Equals(otherMovement.Trapezoid)
					&& thisMovement.Triangle.Equals(otherMovement.Triangle)
					&& thisMovement.Stepwise.Equals(otherMovement.Stepwise)
					&& thisMovement.IsBackWard.Equals(otherMovement.IsBackWard);

			// The NaN check runs for every pair, even when the field comparison already failed.
			// Either result alone ends the loop with false.
			var hasDifferentNaN = HasDifferentNaN(thisMovement,
			                                      otherMovement);
			if (nullableDoubleComparisonResult == false || hasDifferentNaN)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Covers the same eighteen quantities that ValueEquals compares, testing their double Value.
	/// It flags only the case where this movement's value is NaN and the other's is not. For
	/// example, a MaxVelocity of NaN here against 2.5 in the other movement gives true, so
	/// ValueEquals returns false.
	/// </summary>
	private bool HasDifferentNaN(MotionProfileMovement thisMovement,
	                             MotionProfileMovement otherMovement)
	{
		return double.IsNaN(thisMovement.MaxVelocity.Value) && !double.IsNaN(otherMovement.MaxVelocity.Value)
		    || double.IsNaN(thisMovement.Acceleration.Value) && !double.IsNaN(otherMovement.Acceleration.Value)
		    || double.IsNaN(thisMovement.Jerk.Value) && !double.IsNaN(otherMovement.Jerk.Value)
		    || double.IsNaN(thisMovement.RoundingTime.Value) && !double.IsNaN(otherMovement.RoundingTime.Value)
		    || double.IsNaN(thisMovement.Distance.Value) && !double.IsNaN(otherMovement.Distance.Value)
		    || double.IsNaN(thisMovement.Position.Value) && !double.IsNaN(otherMovement.Position.Value)
		    || double.IsNaN(thisMovement.ConstantTime.Value) && !double.IsNaN(otherMovement.ConstantTime.Value)
		    || double.IsNaN(thisMovement.Duration.Value) && !double.IsNaN(otherMovement.Duration.Value)
		    || double.IsNaN(thisMovement.PauseTime.Value) && !double.IsNaN(otherMovement.PauseTime.Value)
		    || double.IsNaN(thisMovement.CumulatedTime.Value) && !double.IsNaN(otherMovement.CumulatedTime.Value)
		    || double.IsNaN(thisMovement.Deceleration.Value) && !double.IsNaN(otherMovement.Deceleration.Value)
		    || double.IsNaN(thisMovement.AccelerationTime.Value) && !double.IsNaN(otherMovement.AccelerationTime.Value)
		    || double.IsNaN(thisMovement.DecelerationTime.Value) && !double.IsNaN(otherMovement.DecelerationTime.Value)
		    || double.IsNaN(thisMovement.AdditionalMass.Value) && !double.IsNaN(otherMovement.AdditionalMass.Value)
		    || double.IsNaN(thisMovement.AdditionalForce.Value) && !double.IsNaN(otherMovement.AdditionalForce.Value)
		    || double.IsNaN(thisMovement.AdditionalInertia.Value) && !double.IsNaN(otherMovement.AdditionalInertia.Value)
		    || double.IsNaN(thisMovement.AdditionalTorque.Value) && !double.IsNaN(otherMovement.AdditionalTorque.Value)
		    || double.IsNaN(thisMovement.AdditionalAngle.Value) && !double.IsNaN(otherMovement.AdditionalAngle.Value);
	}
	
	
	public override bool Equals(
		object? obj)
	{
		return Equals(obj as MotionProfile);
	}

	/// <summary>
	/// Unlike ValueEquals, this compares all five properties, including IsValid, IsValidated and
	/// ModelType. A null other gives false, and so does an object of another type, because the as
	/// cast in Equals(object) turns it into null.
	/// </summary>
	public bool Equals(MotionProfile? other)
		=> other != null
		   && IsValid == other.IsValid
		   && IsValidated == other.IsValidated
		   && IsDecelerationVisible == other.IsDecelerationVisible
		   && Movements.SequenceEqualSafe(other.Movements)
		   && ModelType == other.ModelType;

	/// <summary>
	/// Hashes the same five properties that Equals compares. When a property is added to one
	/// method, add it to the other as well.
	/// </summary>
	public override int GetHashCode()
	{
			   return HashCode.Combine(IsValid,
			                           IsValidated,
			                           IsDecelerationVisible,
			                           Movements.GetEnumerableHashCode(),
			                           ModelType);
	}
	#endregion
}
