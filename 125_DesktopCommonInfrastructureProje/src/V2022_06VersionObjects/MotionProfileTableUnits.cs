/*
 * Holds the nineteen unit settings of a motion profile table, each a UnitId, and carries them
 * through ISerializable-based serialization. A new instance takes its defaults from a unit group
 * info object. FillCommon first sets the time, mass, force, inertia, torque and angle units; then
 * FillRotary or FillLinear, chosen by model type, sets distance, velocity, acceleration,
 * deceleration, position and jerk. The deserializing constructor and GetObjectData read and write
 * every property under a key spelled like the property name, so the two lists must change
 * together. Equality and hashing both cover all nineteen properties.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_06VersionObjects
{
    /// <summary>
    /// Each property is a plain UnitId with a public setter, and no check ties one property's unit
    /// to another's.
    /// </summary>
    [Serializable]
    public sealed class MotionProfileTableUnits : ISerializable, IEquatable<MotionProfileTableUnits>
    {
        /// <summary>
        /// Rebuilds an instance from stored data without calling the Fill methods, so every
        /// property comes only from the stream. SerializationInfo.GetValue throws a
        /// SerializationException when a key is absent, so data written without any one of these
        /// nineteen keys cannot be loaded here.
        /// </summary>
        public MotionProfileTableUnits(SerializationInfo info, StreamingContext context)
        {
            DistanceUnit = (UnitId)info.GetValue("DistanceUnit", typeof(UnitId))!;
            DurationUnit = (UnitId)info.GetValue("DurationUnit", typeof(UnitId))!;
            MaxVelocityUnit = (UnitId)info.GetValue("MaxVelocityUnit", typeof(UnitId))!;
            AccelerationUnit = (UnitId)info.GetValue("AccelerationUnit", typeof(UnitId))!;
            DecelerationUnit = (UnitId)info.GetValue("DecelerationUnit", typeof(UnitId))!;
            PauseTimeUnit = (UnitId)info.GetValue("PauseTimeUnit", typeof(UnitId))!;
            PositionUnit = (UnitId)info.GetValue("PositionUnit", typeof(UnitId))!;
            AccelerationTimeUnit = (UnitId)info.GetValue("AccelerationTimeUnit", typeof(UnitId))!;
            ConstantTimeUnit = (UnitId)info.GetValue("ConstantTimeUnit", typeof(UnitId))!;
            DecelerationTimeUnit = (UnitId)info.GetValue("DecelerationTimeUnit", typeof(UnitId))!;
            CumulatedTimeUnit = (UnitId)info.GetValue("CumulatedTimeUnit", typeof(UnitId))!;
            AdditionalMassUnit = (UnitId)info.GetValue("AdditionalMassUnit", typeof(UnitId))!;
            AdditionalInertiaUnit = (UnitId)info.GetValue("AdditionalInertiaUnit", typeof(UnitId))!;
            AdditionalForceUnit = (UnitId)info.GetValue("AdditionalForceUnit", typeof(UnitId))!;
            AdditionalTorqueUnit = (UnitId)info.GetValue("AdditionalTorqueUnit", typeof(UnitId))!;
            AdditionalAngleUnit = (UnitId)info.GetValue("AdditionalAngleUnit", typeof(UnitId))!;
            AdditionalForceByMotorUnit = (UnitId)info.GetValue("AdditionalForceByMotorUnit", typeof(UnitId))!;
            JerkUnit = (UnitId)info.GetValue("JerkUnit", typeof(UnitId))!;
            RoundingTimeUnit = (UnitId)info.GetValue("RoundingTimeUnit", typeof(UnitId))!;
        }

        /// <summary>
        /// With no argument, the linear defaults are used, the same as passing
        /// ModelType.LinearModel.
        /// </summary>
        public MotionProfileTableUnits() : this(ModelType.LinearModel)
        {
        }

        /// <summary>
        /// Every accepted model type ends with all nineteen properties set. FillCommon sets
        /// thirteen, and FillRotary or FillLinear sets the other six.
        /// </summary>
        public MotionProfileTableUnits(ModelType modelType)
        {
            switch (modelType)
            {
                case ModelType.RotaryModel:
                    FillCommon();
                    FillRotary();
                    break;
                case ModelType.LinearModel:
                // LinearModel and LinearDrivenModel share the same branch, so both get identical
                // linear default units.
                case ModelType.LinearDrivenModel:
                    FillCommon();
                    FillLinear();
                    break;
                // Any other ModelType value ends here, including an integer cast to the enum that
                // matches no member, so no partly filled instance is returned.
                default:
                    throw new ArgumentException("Invalid model type");
            }
        }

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

        public UnitId AdditionalForceByMotorUnit { get; set; }

        public UnitId AdditionalInertiaUnit { get; set; }

        public UnitId AdditionalTorqueUnit { get; set; }

        public UnitId AdditionalAngleUnit { get; set; }

        public UnitId JerkUnit { get; set; }

        public UnitId RoundingTimeUnit { get; set; }

        /// <summary>
        /// Writes the same nineteen keys that the deserializing constructor reads. The key strings
        /// in both methods must match exactly, or a saved table cannot be read back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before anything is written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("DistanceUnit", DistanceUnit, typeof(UnitId));
            info.AddValue("DurationUnit", DurationUnit, typeof(UnitId));
            info.AddValue("MaxVelocityUnit", MaxVelocityUnit, typeof(UnitId));
            info.AddValue("AccelerationUnit", AccelerationUnit, typeof(UnitId));
            info.AddValue("DecelerationUnit", DecelerationUnit, typeof(UnitId));
            info.AddValue("PauseTimeUnit", PauseTimeUnit, typeof(UnitId));
            info.AddValue("PositionUnit", PositionUnit, typeof(UnitId));
            info.AddValue("AccelerationTimeUnit", AccelerationTimeUnit, typeof(UnitId));
            info.AddValue("ConstantTimeUnit", ConstantTimeUnit, typeof(UnitId));
            info.AddValue("DecelerationTimeUnit", DecelerationTimeUnit, typeof(UnitId));
            info.AddValue("CumulatedTimeUnit", CumulatedTimeUnit, typeof(UnitId));
            info.AddValue("AdditionalMassUnit", AdditionalMassUnit, typeof(UnitId));
            info.AddValue("AdditionalInertiaUnit", AdditionalInertiaUnit, typeof(UnitId));
            info.AddValue("AdditionalForceUnit", AdditionalForceUnit, typeof(UnitId));
            info.AddValue("AdditionalTorqueUnit", AdditionalTorqueUnit, typeof(UnitId));
            info.AddValue("AdditionalAngleUnit", AdditionalAngleUnit, typeof(UnitId));
            info.AddValue("AdditionalForceByMotorUnit", AdditionalForceByMotorUnit, typeof(UnitId));
            info.AddValue("JerkUnit", JerkUnit, typeof(UnitId));
            info.AddValue("RoundingTimeUnit", RoundingTimeUnit, typeof(UnitId));
        }

        /// <summary>
        /// Every instance creates its own unit group info, including instances built by the
        /// deserializing constructor, because field initializers run before both constructor
        /// bodies. Only the Fill methods read it.
        /// </summary>
        private readonly IUnitGroupInfo _unitGroupInfo =
            UnitGroupInfoFactory.MakeUnitGroupInfo();

        /// <summary>
        /// Sets both the force units and the inertia and torque units whatever the model type. A
        /// rotary table therefore still carries linear force units, and a linear one carries rotary
        /// inertia and torque units. Equality compares them all the same.
        /// </summary>
        private void FillCommon()
        {
            // Six time-related properties and RoundingTimeUnit below all take the default UI unit
            // of the Time group, so they start out equal.
            DurationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            PauseTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            AccelerationTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            ConstantTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            DecelerationTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            CumulatedTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            AdditionalMassUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Mass);
            AdditionalInertiaUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MassMomentOfInertia); //rotary
            AdditionalForceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force); //linear
            AdditionalForceByMotorUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force); //linear
            AdditionalTorqueUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque); //rotary
            AdditionalAngleUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Angle);
            RoundingTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
        }

        /// <summary>
        /// Called only after FillCommon for ModelType.RotaryModel. It overwrites nothing FillCommon
        /// set.
        /// </summary>
        private void FillRotary()
        {
            // Distance and position are fixed to radians here, not taken from the UI default of
            // the Angle group. Velocity, acceleration, deceleration and jerk still follow the
            // angular group defaults.
            DistanceUnit = UnitId.Angle_rad;
            MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularSpeed);
            AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
            DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
            PositionUnit = UnitId.Angle_rad;
            JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularJerk);
        }

        /// <summary>
        /// Called only after FillCommon for the two linear model types. It sets the same six
        /// properties as FillRotary, so switching the model type swaps exactly these six.
        /// </summary>
        private void FillLinear()
        {
            // Distance and position both use the default unit of the Length group, unlike the
            // rotary case, where both are fixed to radians.
            DistanceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
            MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Velocity);
            AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
            DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
            PositionUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
            JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Jerk);
        }

        /// <summary>
        /// An argument of another type becomes null through the as cast, so the typed overload
        /// returns false for it.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return Equals(obj as MotionProfileTableUnits);
        }

        /// <summary>
        /// Compares the unit values one by one; the order of the terms differs from the order of
        /// the property declarations, but each of the nineteen appears once. A null argument gives
        /// false, and two distinct instances with identical units are equal.
        /// </summary>
        public bool Equals(MotionProfileTableUnits? other)
        {
            return other != null &&
                   DistanceUnit == other.DistanceUnit &&
                   DurationUnit == other.DurationUnit &&
                   MaxVelocityUnit == other.MaxVelocityUnit &&
                   AccelerationUnit == other.AccelerationUnit &&
                   DecelerationUnit == other.DecelerationUnit &&
                   PauseTimeUnit == other.PauseTimeUnit &&
                   PositionUnit == other.PositionUnit &&
                   AccelerationTimeUnit == other.AccelerationTimeUnit &&
                   ConstantTimeUnit == other.ConstantTimeUnit &&
                   DecelerationTimeUnit == other.DecelerationTimeUnit &&
                   RoundingTimeUnit == other.RoundingTimeUnit &&
                   CumulatedTimeUnit == other.CumulatedTimeUnit &&
                   AdditionalMassUnit == other.AdditionalMassUnit &&
                   AdditionalTorqueUnit == other.AdditionalTorqueUnit &&
                   AdditionalForceUnit == other.AdditionalForceUnit &&
                   AdditionalInertiaUnit == other.AdditionalInertiaUnit &&
                   AdditionalAngleUnit == other.AdditionalAngleUnit &&
                   AdditionalForceByMotorUnit == other.AdditionalForceByMotorUnit &&
                   JerkUnit == other.JerkUnit;
        }

        /// <summary>
        /// Hashes the same nineteen properties that Equals compares, so equal instances give equal
        /// hash codes. Every property can be set, so changing one after an instance has been stored
        /// as a key in a hashed collection changes its hash, and it may no longer be found there.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(DistanceUnit);
            hash.Add(DurationUnit);
            hash.Add(MaxVelocityUnit);
            hash.Add(AccelerationUnit);
            hash.Add(DecelerationUnit);
            hash.Add(PauseTimeUnit);
            hash.Add(PositionUnit);
            hash.Add(AccelerationTimeUnit);
            hash.Add(ConstantTimeUnit);
            hash.Add(DecelerationTimeUnit);
            hash.Add(RoundingTimeUnit);
            hash.Add(CumulatedTimeUnit);
            hash.Add(AdditionalMassUnit);
            hash.Add(AdditionalTorqueUnit);
            hash.Add(AdditionalForceUnit);
            hash.Add(AdditionalInertiaUnit);
            hash.Add(AdditionalAngleUnit);
            hash.Add(AdditionalForceByMotorUnit);
            hash.Add(JerkUnit);
            // ToHashCode combines the values in the order they were added, so the order of the Add
            // calls affects the result but not its agreement with Equals.
            return hash.ToHashCode();
        }
    }
}
