/*
 * Holds one movement of a motion profile as a flat set of values and round-trips it through the
 * ISerializable pattern. GetObjectData writes each property under a string key equal to its
 * property name, and the SerializationInfo constructor reads the same keys back, so both member
 * lists must stay in step. Most motion quantities are PinableDouble and the shape and direction
 * flags PinableBool, stored as object references, while Key, Index, SumOfPins, the plain flags and
 * ResultingAngle are value types. A loaded movement is converted by
 * MotionProfilePersistenceMapper4Migration.ToPersisted, which requires every reference-typed
 * property to be non-null.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
	/// <summary>
	/// Both the attribute and the interface are needed: [Serializable] marks the type as
	/// serializable, and ISerializable makes the formatter call GetObjectData and the
	/// (SerializationInfo, StreamingContext) constructor instead of copying fields one by one.
	/// </summary>
	[Serializable]
	public class MotionProfileMovement : ISerializable
	{
		public Guid Key { get; set; }

		public int Index { get; set; }

		public EditableString Name { get; set; }

		public int SumOfPins { get; set; }

		public PinableDouble MaxVelocity { get; set; }

		public PinableDouble Acceleration { get; set; }

		public PinableDouble Jerk { get; set; }

		public PinableDouble RoundingTime { get; set; }

		public PinableDouble Distance { get; set; }

		public PinableDouble Position { get; set; }

		public PinableDouble ConstantTime { get; set; }

		public PinableDouble Duration { get; set; }

		public PinableDouble PauseTime { get; set; }

		public PinableDouble CumulatedTime { get; set; }

		public PauseType PauseType { get; set; }

		public PinableDouble Deceleration { get; set; }

		public PinableDouble AccelerationTime { get; set; }

		public PinableDouble DecelerationTime { get; set; }

		public PinableDouble AdditionalMass { get; set; }

		public PinableDouble PolarDistance { get; set; }

		public PinableDouble PolarAngle { get; set; }

		public PinableDouble AdditionalForce { get; set; }

		public PinableDouble AdditionalInertia { get; set; }

		public PinableDouble AdditionalTorque { get; set; }

		public PinableDouble AdditionalAngle { get; set; }

		public bool IsValid { get; set; }

		public PinableBool Trapezoid { get; set; }

		public PinableBool Triangle { get; set; }

		public PinableBool Stepwise { get; set; }

		public PinableBool IsBackWard { get; set; }

		public RoundingType RoundingType { get; set; }

		public bool RecalculationNeedsInCaseOfJerk { get; set; }

		public bool IsProfileSelectorValid { get; set; }

		public bool IsMotionDirectionValid { get; set; }

		// Calculated rotation angle
		public double ResultingAngle { get; set; }


		/// <summary>
		/// Leaves every reference-typed property null, so such an instance must be filled in before
		/// it reaches ToPersisted, whose per-property calls throw ArgumentNullException on a null
		/// PinableDouble, PinableBool or EditableString.
		/// </summary>
		public MotionProfileMovement()
		{
		}

		/// <summary>
		/// Called by the formatter during deserialization; SerializationInfo.GetValue throws
		/// SerializationException when a key is absent, so a stream lacking any one of these names
		/// fails to load as a whole rather than leaving that property at its default.
		/// </summary>
		public MotionProfileMovement(SerializationInfo info, StreamingContext context)
		{
			// Keys are matched by name, so the order of reads here need not follow the order of
			// writes in GetObjectData; value types are unboxed by the cast.
			this.Key = (Guid)info.GetValue("Key", typeof(Guid));
			this.Index = (int)info.GetValue("Index", typeof(int));
			// Reference-typed values come back as whatever the stream held, so a null written by
			// GetObjectData is read back as null here.
			this.Name = (EditableString)info.GetValue("Name", typeof(EditableString));
			this.SumOfPins = (int)info.GetValue("SumOfPins", typeof(int));
			this.MaxVelocity = (PinableDouble)info.GetValue("MaxVelocity", typeof(PinableDouble));
			this.Acceleration = (PinableDouble)info.GetValue("Acceleration", typeof(PinableDouble));
			this.Jerk = (PinableDouble)info.GetValue("Jerk", typeof(PinableDouble));
			this.RoundingTime = (PinableDouble)info.GetValue("RoundingTime", typeof(PinableDouble));
			this.Distance = (PinableDouble)info.GetValue("Distance", typeof(PinableDouble));
			this.Position = (PinableDouble)info.GetValue("Position", typeof(PinableDouble));
			this.ConstantTime = (PinableDouble)info.GetValue("ConstantTime", typeof(PinableDouble));
			this.Duration = (PinableDouble)info.GetValue("Duration", typeof(PinableDouble));
			this.PauseTime = (PinableDouble)info.GetValue("PauseTime", typeof(PinableDouble));
			this.CumulatedTime = (PinableDouble)info.GetValue("CumulatedTime", typeof(PinableDouble));
			this.PauseType = (PauseType)info.GetValue("PauseType", typeof(PauseType));
			this.Deceleration = (PinableDouble)info.GetValue("Deceleration", typeof(PinableDouble));
			this.AccelerationTime = (PinableDouble)info.GetValue("AccelerationTime", typeof(PinableDouble));
			this.DecelerationTime = (PinableDouble)info.GetValue("DecelerationTime", typeof(PinableDouble));
			this.AdditionalMass = (PinableDouble)info.GetValue("AdditionalMass", typeof(PinableDouble));
			this.PolarDistance = (PinableDouble)info.GetValue("PolarDistance", typeof(PinableDouble));
			this.PolarAngle = (PinableDouble)info.GetValue("PolarAngle", typeof(PinableDouble));
			this.AdditionalForce = (PinableDouble)info.GetValue("AdditionalForce", typeof(PinableDouble));
			this.AdditionalInertia = (PinableDouble)info.GetValue("AdditionalInertia", typeof(PinableDouble));
			this.AdditionalTorque = (PinableDouble)info.GetValue("AdditionalTorque", typeof(PinableDouble));
			this.AdditionalAngle = (PinableDouble)info.GetValue("AdditionalAngle", typeof(PinableDouble));
			this.Trapezoid = (PinableBool)info.GetValue("Trapezoid", typeof(PinableBool));
			this.Triangle = (PinableBool)info.GetValue("Triangle", typeof(PinableBool));
			this.Stepwise = (PinableBool)info.GetValue("Stepwise", typeof(PinableBool));
			// IsValid is read between Stepwise and IsBackWard but written before Trapezoid; this
			// does no harm because each lookup is by key.
			this.IsValid = (bool)info.GetValue("IsValid", typeof(bool));
			this.IsBackWard = (PinableBool)info.GetValue("IsBackWard", typeof(PinableBool));
			this.RoundingType = (RoundingType)info.GetValue("RoundingType", typeof(RoundingType));
			this.RecalculationNeedsInCaseOfJerk =
				(bool)info.GetValue("RecalculationNeedsInCaseOfJerk", typeof(bool));
			this.IsProfileSelectorValid =
				(bool)info.GetValue("IsProfileSelectorValid", typeof(bool));
			this.IsMotionDirectionValid =
				(bool)info.GetValue("IsMotionDirectionValid", typeof(bool));
			this.ResultingAngle = (double)info.GetValue("ResultingAngle", typeof(double));
		}

		/// <inheritdoc />
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Rejects a null info, reporting the parameter name "info".
			if (info == null)
			{
				throw new ArgumentNullException(@"info");
			}

			// Each key string here must equal the one read in the serialization constructor;
			// renaming a key on one side only makes loading throw for that key.
			info.AddValue("Key", this.Key, typeof(Guid));
			info.AddValue("Index", this.Index, typeof(int));
			info.AddValue("Name", this.Name, typeof(EditableString));
			info.AddValue("SumOfPins", this.SumOfPins, typeof(int));
			info.AddValue("MaxVelocity", this.MaxVelocity, typeof(PinableDouble));
			info.AddValue("Acceleration", this.Acceleration, typeof(PinableDouble));
			info.AddValue("Jerk", this.Jerk, typeof(PinableDouble));
			info.AddValue("RoundingTime", this.RoundingTime, typeof(PinableDouble));
			info.AddValue("Distance", this.Distance, typeof(PinableDouble));
			info.AddValue("Position", this.Position, typeof(PinableDouble));
			info.AddValue("ConstantTime", this.ConstantTime, typeof(PinableDouble));
			info.AddValue("Duration", this.Duration, typeof(PinableDouble));
			info.AddValue("PauseTime", this.PauseTime, typeof(PinableDouble));
			info.AddValue("CumulatedTime", this.CumulatedTime, typeof(PinableDouble));
			info.AddValue("PauseType", this.PauseType, typeof(PauseType));
			info.AddValue("Deceleration", this.Deceleration, typeof(PinableDouble));
			info.AddValue("AccelerationTime", this.AccelerationTime, typeof(PinableDouble));
			info.AddValue("DecelerationTime", this.DecelerationTime, typeof(PinableDouble));
			info.AddValue("AdditionalMass", this.AdditionalMass, typeof(PinableDouble));
			info.AddValue("PolarDistance", this.PolarDistance, typeof(PinableDouble));
			info.AddValue("PolarAngle", this.PolarAngle, typeof(PinableDouble));
			info.AddValue("AdditionalForce", this.AdditionalForce, typeof(PinableDouble));
			info.AddValue("AdditionalInertia", this.AdditionalInertia, typeof(PinableDouble));
			info.AddValue("AdditionalTorque", this.AdditionalTorque, typeof(PinableDouble));
			info.AddValue("AdditionalAngle", this.AdditionalAngle, typeof(PinableDouble));
			info.AddValue("IsValid", this.IsValid, typeof(bool));
			info.AddValue("Trapezoid", this.Trapezoid, typeof(PinableBool));
			info.AddValue("Triangle", this.Triangle, typeof(PinableBool));
			info.AddValue("Stepwise", this.Stepwise, typeof(PinableBool));
			info.AddValue("IsBackWard", this.IsBackWard, typeof(PinableBool));
			info.AddValue("RoundingType", this.RoundingType, typeof(RoundingType));
			info.AddValue("RecalculationNeedsInCaseOfJerk",
				this.RecalculationNeedsInCaseOfJerk, typeof(bool));
			info.AddValue("IsProfileSelectorValid",
				this.IsProfileSelectorValid, typeof(bool));
			info.AddValue("IsMotionDirectionValid",
				this.IsMotionDirectionValid, typeof(bool));
			// Stored as a plain double rather than a PinableDouble, so it carries no pin, edit or
			// validation state.
			info.AddValue("ResultingAngle",
				this.ResultingAngle, typeof(double));
		}
	}
}
