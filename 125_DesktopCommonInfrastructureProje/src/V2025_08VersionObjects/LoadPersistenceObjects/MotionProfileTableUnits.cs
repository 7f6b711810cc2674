/*
 * Chooses, per model type, the display unit for each column of a motion-profile table and
 * serializes those choices. The model-type constructor runs FillCommon for the time, polar and
 * additional-load columns, then FillRotary or FillLinear for distance, position, velocity,
 * acceleration, deceleration and jerk; between them all twenty unit properties are assigned.
 * Defaults come from an IUnitGroupInfo obtained from UnitGroupInfoFactory, except rotary distance
 * and position, which are fixed to degrees. GetObjectData and the serialization constructor
 * exchange the twenty units by key, without using the unit-group helper.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
	[Serializable]
	public class MotionProfileTableUnits : ISerializable
	{
		public UnitId DistanceUnit { get; set; }

		public UnitId DurationUnit { get; set; }

		public UnitId MaxVelocityUnit { get; set; }

		public UnitId AccelerationUnit { get; set; }

		public UnitId DecelerationUnit { get; set; }

		public UnitId PauseTimeUnit { get; set; }

		public UnitId PositionUnit { get; set; }

		public UnitId AccelerationTimeUnit { get; set; }

		public UnitId ConstantTimeUnit { get; set; }

		public UnitId DecelerationTimeUnit { get; set; }

		public UnitId CumulatedTimeUnit { get; set; }

		public UnitId AdditionalMassUnit { get; set; }

		public UnitId AdditionalForceUnit { get; set; }

		public UnitId AdditionalInertiaUnit { get; set; }

		public UnitId AdditionalTorqueUnit { get; set; }

		public UnitId AdditionalAngleUnit { get; set; }

		public UnitId JerkUnit { get; set; }

		public UnitId RoundingTimeUnit { get; set; }

		public UnitId PolarDistanceUnit { get; set; }

		public UnitId PolarAngleUnit { get; set; }

		/// <summary>
		/// Without an argument the linear layout is used, so new MotionProfileTableUnits() gives
		/// the same units as passing ModelType.LinearModel.
		/// </summary>
		public MotionProfileTableUnits()
			: this(ModelType.LinearModel)
		{
		}

		/// <summary>
		/// Set by an instance field initializer, which runs before any constructor body, so it is
		/// ready when the Fill methods call it even though it is declared after the parameterless
		/// constructor. It is not serialized; a deserialized instance gets a fresh one from the
		/// factory but does not use it.
		/// </summary>
		private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();


		public MotionProfileTableUnits(ModelType modelType)
		{
			// LinearModel and LinearDrivenModel share one branch; any other value, including an
			// undefined integer cast to ModelType, throws ArgumentException, so no instance is
			// built with unset units.
			switch (modelType)
			{
				case ModelType.RotaryModel:
					// FillCommon and the model-specific fill touch disjoint properties, so their
					// order does not change the result, but both must run for every unit to be
					// set.
					this.FillCommon();
					this.FillRotary();
					break;
				case ModelType.LinearModel:
				case ModelType.LinearDrivenModel:
					this.FillCommon();
					this.FillLinear();
					break;
				default:
					throw new ArgumentException("Invalid model type");
			}
		}

		/// <summary>
		/// Every time-like column, RoundingTime included, takes the Period group default, and
		/// PolarAngleUnit and AdditionalAngleUnit both take the PlaneAngle group default.
		/// </summary>
		private void FillCommon()
		{
			this.DurationUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);
			this.PauseTimeUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);

			this.AccelerationTimeUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);
			this.ConstantTimeUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);
			this.DecelerationTimeUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);
			this.CumulatedTimeUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);
			this.PolarDistanceUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
			this.PolarAngleUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.PlaneAngle);
			this.AdditionalMassUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Mass);
			this.AdditionalInertiaUnit =
				this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MomentOfInertia);
			this.AdditionalForceUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);
			this.AdditionalTorqueUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);
			this.AdditionalAngleUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.PlaneAngle);
			this.RoundingTimeUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);
		}

		private void FillRotary()
		{
			// Distance and position are pinned to degrees rather than taken from the PlaneAngle
			// group default, so they can differ from PolarAngleUnit and AdditionalAngleUnit when
			// that default is another angle unit.
			this.DistanceUnit = UnitId.PlaneAngle_Degrees;
			// Rotary velocity, acceleration, deceleration and jerk use the angular unit groups in
			// place of the linear ones chosen by FillLinear.
			this.MaxVelocityUnit =
				this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularVelocity);
			this.AccelerationUnit =
				this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
			this.DecelerationUnit =
				this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
			this.PositionUnit = UnitId.PlaneAngle_Degrees;
			this.JerkUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularJerk);
		}

		/// <summary>
		/// Distance and position come from the Length group, the same group PolarDistanceUnit uses
		/// in FillCommon, and velocity, acceleration, deceleration and jerk from their linear
		/// groups.
		/// </summary>
		private void FillLinear()
		{
			this.DistanceUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
			this.MaxVelocityUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Speed);
			this.AccelerationUnit =
				this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
			this.DecelerationUnit =
				this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
			this.PositionUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
			this.JerkUnit = this._unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Jerk);
		}

		/// <inheritdoc />
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(@"info");
			}

			// Writes all twenty units by name; each key must match a read in the serialization
			// constructor, where a missing key makes SerializationInfo.GetValue throw.
			info.AddValue("DistanceUnit", this.DistanceUnit, typeof(UnitId));
			info.AddValue("DurationUnit", this.DurationUnit, typeof(UnitId));
			info.AddValue("MaxVelocityUnit", this.MaxVelocityUnit, typeof(UnitId));
			info.AddValue("AccelerationUnit", this.AccelerationUnit, typeof(UnitId));
			info.AddValue("DecelerationUnit", this.DecelerationUnit, typeof(UnitId));
			info.AddValue("PauseTimeUnit", this.PauseTimeUnit, typeof(UnitId));
			info.AddValue("PositionUnit", this.PositionUnit, typeof(UnitId));
			info.AddValue("AccelerationTimeUnit", this.AccelerationTimeUnit, typeof(UnitId));
			info.AddValue("ConstantTimeUnit", this.ConstantTimeUnit, typeof(UnitId));
			info.AddValue("DecelerationTimeUnit", this.DecelerationTimeUnit, typeof(UnitId));
			info.AddValue("CumulatedTimeUnit", this.CumulatedTimeUnit, typeof(UnitId));
			info.AddValue("PolarDistanceUnit", this.PolarDistanceUnit, typeof(UnitId));
			info.AddValue("PolarAngleUnit", this.PolarAngleUnit, typeof(UnitId));
			info.AddValue("AdditionalMassUnit", this.AdditionalMassUnit, typeof(UnitId));
			info.AddValue("AdditionalInertiaUnit", this.AdditionalInertiaUnit, typeof(UnitId));
			info.AddValue("AdditionalForceUnit", this.AdditionalForceUnit, typeof(UnitId));
			info.AddValue("AdditionalTorqueUnit", this.AdditionalTorqueUnit, typeof(UnitId));
			info.AddValue("AdditionalAngleUnit", this.AdditionalAngleUnit, typeof(UnitId));
			info.AddValue("JerkUnit", this.JerkUnit, typeof(UnitId));
			info.AddValue("RoundingTimeUnit", this.RoundingTimeUnit, typeof(UnitId));
		}

		/// <summary>
		/// Restores the units exactly as stored, without consulting a model type or the unit-group
		/// defaults, so a loaded table keeps the units it was saved with.
		/// </summary>
		public MotionProfileTableUnits(SerializationInfo info, StreamingContext context)
		{
			this.DistanceUnit = (UnitId)info.GetValue("DistanceUnit", typeof(UnitId));
			this.DurationUnit = (UnitId)info.GetValue("DurationUnit", typeof(UnitId));
			this.MaxVelocityUnit = (UnitId)info.GetValue("MaxVelocityUnit", typeof(UnitId));
			this.AccelerationUnit = (UnitId)info.GetValue("AccelerationUnit", typeof(UnitId));
			this.DecelerationUnit = (UnitId)info.GetValue("DecelerationUnit", typeof(UnitId));
			this.PauseTimeUnit = (UnitId)info.GetValue("PauseTimeUnit", typeof(UnitId));
			this.PositionUnit = (UnitId)info.GetValue("PositionUnit", typeof(UnitId));
			this.AccelerationTimeUnit = (UnitId)info.GetValue("AccelerationTimeUnit", typeof(UnitId));
			this.ConstantTimeUnit = (UnitId)info.GetValue("ConstantTimeUnit", typeof(UnitId));
			this.DecelerationTimeUnit = (UnitId)info.GetValue("DecelerationTimeUnit", typeof(UnitId));
			this.CumulatedTimeUnit = (UnitId)info.GetValue("CumulatedTimeUnit", typeof(UnitId));
			this.PolarDistanceUnit = (UnitId)info.GetValue("PolarDistanceUnit", typeof(UnitId));
			this.PolarAngleUnit = (UnitId)info.GetValue("PolarAngleUnit", typeof(UnitId));
			this.AdditionalMassUnit = (UnitId)info.GetValue("AdditionalMassUnit", typeof(UnitId));
			this.AdditionalInertiaUnit =
				(UnitId)info.GetValue("AdditionalInertiaUnit", typeof(UnitId));
			this.AdditionalForceUnit = (UnitId)info.GetValue("AdditionalForceUnit", typeof(UnitId));
			this.AdditionalTorqueUnit = (UnitId)info.GetValue("AdditionalTorqueUnit", typeof(UnitId));
			this.AdditionalAngleUnit = (UnitId)info.GetValue("AdditionalAngleUnit", typeof(UnitId));
			this.JerkUnit = (UnitId)info.GetValue("JerkUnit", typeof(UnitId));
			this.RoundingTimeUnit = (UnitId)info.GetValue("RoundingTimeUnit", typeof(UnitId));
		}
	}
}
