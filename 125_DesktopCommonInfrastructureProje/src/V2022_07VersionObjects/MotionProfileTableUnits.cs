/*
 * Holds one unit id per column of a motion-profile table and fills them with defaults that depend
 * on the model type. The model-type constructor runs FillCommon for the time, mass, inertia,
 * force, torque and angle columns, then FillRotary or FillLinear for distance, position, velocity,
 * acceleration, deceleration and jerk; any other model type is rejected. The defaults come from a
 * unit-group info object that a factory creates per instance. GetObjectData and the serialization
 * constructor move all eighteen units by property name, and Equals and GetHashCode both cover all
 * eighteen, so a new unit property has to be added in all four places.
 */
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_07VersionObjects
{
    /// <summary>
    /// Not sealed, so the as cast in Equals(object) also accepts derived instances and compares
    /// only these unit properties.
    /// </summary>
    [Serializable]
    public class MotionProfileTableUnits : ISerializable, IEquatable<MotionProfileTableUnits>
    {
        /// <summary>
        /// One unit per quantity of a movement; after construction callers may overwrite any of
        /// them.
        /// </summary>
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

        /// <summary>
        /// Stores each unit under its property name; inertia is written before force here, unlike
        /// the declaration order, which does no harm because the constructor reads by key, not by
        /// position. _unitGroupInfo is not written, since it is recreated on load.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(DistanceUnit), DistanceUnit, typeof(UnitId));
            info.AddValue(nameof(DurationUnit), DurationUnit, typeof(UnitId));
            info.AddValue(nameof(MaxVelocityUnit), MaxVelocityUnit, typeof(UnitId));
            info.AddValue(nameof(AccelerationUnit), AccelerationUnit, typeof(UnitId));
            info.AddValue(nameof(DecelerationUnit), DecelerationUnit, typeof(UnitId));
            info.AddValue(nameof(PauseTimeUnit), PauseTimeUnit, typeof(UnitId));
            info.AddValue(nameof(PositionUnit), PositionUnit, typeof(UnitId));
            info.AddValue(nameof(AccelerationTimeUnit), AccelerationTimeUnit, typeof(UnitId));
            info.AddValue(nameof(ConstantTimeUnit), ConstantTimeUnit, typeof(UnitId));
            info.AddValue(nameof(DecelerationTimeUnit), DecelerationTimeUnit, typeof(UnitId));
            info.AddValue(nameof(CumulatedTimeUnit), CumulatedTimeUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalMassUnit), AdditionalMassUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalInertiaUnit), AdditionalInertiaUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalForceUnit), AdditionalForceUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalTorqueUnit), AdditionalTorqueUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalAngleUnit), AdditionalAngleUnit, typeof(UnitId));
            info.AddValue(nameof(JerkUnit), JerkUnit, typeof(UnitId));
            info.AddValue(nameof(RoundingTimeUnit), RoundingTimeUnit, typeof(UnitId));
        }

        #region Serialization

        #region public constructors

        /// <summary>
        /// Reads back the eighteen keys GetObjectData writes; GetValue throws if one is missing, so
        /// data lacking a key cannot be loaded through this constructor. The _unitGroupInfo field
        /// initializer still runs first, so a deserialized instance gets its own unit-group info
        /// even though none was stored.
        /// </summary>
        public MotionProfileTableUnits(SerializationInfo info, StreamingContext context)
        {
            DistanceUnit = (UnitId)info.GetValue(nameof(DistanceUnit), typeof(UnitId));
            DurationUnit = (UnitId)info.GetValue(nameof(DurationUnit), typeof(UnitId));
            MaxVelocityUnit = (UnitId)info.GetValue(nameof(MaxVelocityUnit), typeof(UnitId));
            AccelerationUnit = (UnitId)info.GetValue(nameof(AccelerationUnit), typeof(UnitId));
#pragma warning disable S2234
            DecelerationUnit = (UnitId)info.GetValue(nameof(DecelerationUnit), typeof(UnitId));
#pragma warning restore S2234
            PauseTimeUnit = (UnitId)info.GetValue(nameof(PauseTimeUnit), typeof(UnitId));
            PositionUnit = (UnitId)info.GetValue(nameof(PositionUnit), typeof(UnitId));
            AccelerationTimeUnit = (UnitId)info.GetValue(nameof(AccelerationTimeUnit), typeof(UnitId));
            ConstantTimeUnit = (UnitId)info.GetValue(nameof(ConstantTimeUnit), typeof(UnitId));
            DecelerationTimeUnit = (UnitId)info.GetValue(nameof(DecelerationTimeUnit), typeof(UnitId));
            CumulatedTimeUnit = (UnitId)info.GetValue(nameof(CumulatedTimeUnit), typeof(UnitId));
            AdditionalMassUnit = (UnitId)info.GetValue(nameof(AdditionalMassUnit), typeof(UnitId));
            AdditionalInertiaUnit = (UnitId)info.GetValue(nameof(AdditionalInertiaUnit), typeof(UnitId));
            AdditionalForceUnit = (UnitId)info.GetValue(nameof(AdditionalForceUnit), typeof(UnitId));
            AdditionalTorqueUnit = (UnitId)info.GetValue(nameof(AdditionalTorqueUnit), typeof(UnitId));
            AdditionalAngleUnit = (UnitId)info.GetValue(nameof(AdditionalAngleUnit), typeof(UnitId));
            JerkUnit = (UnitId)info.GetValue(nameof(JerkUnit), typeof(UnitId));
            RoundingTimeUnit = (UnitId)info.GetValue(nameof(RoundingTimeUnit), typeof(UnitId));
        }

        #endregion

        #endregion

        #region Construction

        #region private fields

        /// <summary>
        /// Created by a field initializer, so every constructor, the serialization one included,
        /// gets its own instance before its body runs; FillCommon, FillRotary and FillLinear need
        /// it to look up the UI default unit of each group.
        /// </summary>
        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();

        #endregion

        #region public constructors

        /// <summary>
        /// Parameterless construction chains to the linear model, so it yields the same units as
        /// passing ModelType.LinearModel.
        /// </summary>
        public MotionProfileTableUnits() : this(Shared.Common.DomainModel.Commons.ModelType.LinearModel)
        {
        }

        /// <summary>
        /// Example: RotaryModel leads to FillCommon then FillRotary, giving Rotation for distance
        /// and position and revolutions-per-minute groups for velocity, acceleration, deceleration
        /// and jerk; LinearModel and LinearDrivenModel both take the linear branch and end with
        /// identical units.
        /// </summary>
        public MotionProfileTableUnits(Shared.Common.DomainModel.Commons.ModelType modelType)
        {
            switch (modelType)
            {
                case Shared.Common.DomainModel.Commons.ModelType.RotaryModel:
                    FillCommon();
                    FillRotary();
                    break;
                case Shared.Common.DomainModel.Commons.ModelType.LinearModel:
                case Shared.Common.DomainModel.Commons.ModelType.LinearDrivenModel:
                    FillCommon();
                    FillLinear();
                    break;
                default:
                    // Any model type beyond the three handled cases ends construction with an
                    // ArgumentException before any Fill method runs, so no half-filled instance is
                    // returned.
                    throw new ArgumentException("Invalid model type");
            }
        }

        /// <summary>
        /// Sets the twelve units that do not depend on the model type: the six time columns and
        /// rounding time all take the Time group default, and added mass, inertia, force, torque
        /// and angle each take their own group's default.
        /// </summary>
        private void FillCommon()
        {
            DurationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            PauseTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            AccelerationTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            ConstantTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            DecelerationTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            CumulatedTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            AdditionalMassUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Mass);
            AdditionalInertiaUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MassMoment2);
            AdditionalForceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);
            AdditionalTorqueUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);
            AdditionalAngleUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Angle);
            RoundingTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
        }

        /// <summary>
        /// Distance and position are fixed to UnitId.Rotation instead of a looked-up default, while
        /// the other four come from revolutions-per-minute groups; acceleration and deceleration
        /// share one group.
        /// </summary>
        private void FillRotary()
        {
            DistanceUnit = UnitId.Rotation;
            MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.RevolutionsPerMinute);
            AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.RevolutionsPerMinuteAcceleration);
            DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.RevolutionsPerMinuteAcceleration);
            PositionUnit = UnitId.Rotation;
            JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.RevolutionsPerMinuteJerk);
        }

        /// <summary>
        /// Distance and position share the linear-meter default, acceleration and deceleration
        /// share the squared-seconds group, and jerk uses the cubed group.
        /// </summary>
        private void FillLinear()
        {
            DistanceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MeterLinear);
            MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MetersPerSecond);
            AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MetersPerSecondSquared);
            DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MetersPerSecondSquared);
            PositionUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MeterLinear);
            JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MetersPerSecondCubed);
        }

        #endregion

        #endregion Construction

        #region Comparable

        public override bool Equals(object? obj)
        {
            return Equals(obj as MotionProfileTableUnits);
        }

        /// <summary>
        /// Null yields false; otherwise all eighteen units must match with ==. The comparison order
        /// differs from the declaration order but covers the same set.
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
                   JerkUnit == other.JerkUnit;
        }

        /// <summary>
        /// Uses a HashCode instance because HashCode.Combine takes at most eight values and there
        /// are eighteen units; it adds exactly the units Equals compares, so equal objects hash
        /// equally.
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
            hash.Add(JerkUnit);
            return hash.ToHashCode();
        }

        #endregion
    }
}
