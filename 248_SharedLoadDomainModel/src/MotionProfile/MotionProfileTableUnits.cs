/*
 * Holds one UnitId for each column of a motion profile table, twenty in all. The model-type
 * constructor fills them with defaults taken from the unit group info. FillCommon sets the
 * fourteen time, polar and additional-load units, and then FillRotary or FillLinear sets the other
 * six: distance, velocity, acceleration, deceleration, position and jerk. Custom ISerializable
 * code writes and reads every unit under a fixed string key. Equals and GetHashCode cover the same
 * twenty properties, so equal instances hash alike.
 */
using System;
using System.Runtime.Serialization;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainModel.MotionProfile
{
    [Serializable()]
    public class MotionProfileTableUnits : ISerializable, IEquatable<MotionProfileTableUnits>
    {
        /// <summary>
        /// All setters are public, so callers can override any default after construction. Doing so
        /// also changes equality and the hash.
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
        
        public UnitId PolarDistanceUnit { get; set; }
        
        public UnitId PolarAngleUnit { get; set; }

        #region Serialization

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        public MotionProfileTableUnits(SerializationInfo info, StreamingContext context)
        {
            // Reads back each key written by GetObjectData. Matching is by key string, not by
            // order, so the order here can differ from the property declarations. A stream without
            // one of these keys makes GetValue throw a SerializationException. This path never
            // calls FillCommon or the model-specific fill methods.
            DistanceUnit = (UnitId)info.GetValue("DistanceUnit", typeof(UnitId));
            DurationUnit = (UnitId)info.GetValue("DurationUnit", typeof(UnitId));
            MaxVelocityUnit = (UnitId)info.GetValue("MaxVelocityUnit", typeof(UnitId));
            AccelerationUnit = (UnitId)info.GetValue("AccelerationUnit", typeof(UnitId));
            DecelerationUnit = (UnitId)info.GetValue("DecelerationUnit", typeof(UnitId));
            PauseTimeUnit = (UnitId)info.GetValue("PauseTimeUnit", typeof(UnitId));
            PositionUnit = (UnitId)info.GetValue("PositionUnit", typeof(UnitId));
            AccelerationTimeUnit = (UnitId)info.GetValue("AccelerationTimeUnit", typeof(UnitId));
            ConstantTimeUnit = (UnitId)info.GetValue("ConstantTimeUnit", typeof(UnitId));
            DecelerationTimeUnit = (UnitId)info.GetValue("DecelerationTimeUnit", typeof(UnitId));
            CumulatedTimeUnit = (UnitId)info.GetValue("CumulatedTimeUnit", typeof(UnitId));
            PolarDistanceUnit = (UnitId)info.GetValue("PolarDistanceUnit", typeof(UnitId));
            PolarAngleUnit = (UnitId)info.GetValue("PolarAngleUnit", typeof(UnitId));
            AdditionalMassUnit = (UnitId)info.GetValue("AdditionalMassUnit", typeof(UnitId));
            AdditionalInertiaUnit = (UnitId)info.GetValue("AdditionalInertiaUnit", typeof(UnitId));
            AdditionalForceUnit = (UnitId)info.GetValue("AdditionalForceUnit", typeof(UnitId));            
            AdditionalTorqueUnit = (UnitId)info.GetValue("AdditionalTorqueUnit", typeof(UnitId));
            AdditionalAngleUnit = (UnitId)info.GetValue("AdditionalAngleUnit", typeof(UnitId));
            JerkUnit = (UnitId)info.GetValue("JerkUnit", typeof(UnitId));
            RoundingTimeUnit = (UnitId)info.GetValue("RoundingTimeUnit", typeof(UnitId));
        }

        /// <summary>
        /// Serializes the object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Guards only the info argument. The context is not used.
            if (info == null)
                throw new ArgumentNullException("info");
            // The keys are string literals, not nameof, so renaming a property keeps existing
            // serialized data readable. Changing a key string here also requires the same change
            // in the deserialization constructor.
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
            info.AddValue("PolarDistanceUnit", PolarDistanceUnit, typeof(UnitId));
            info.AddValue("PolarAngleUnit", PolarAngleUnit, typeof(UnitId));
            info.AddValue("AdditionalMassUnit", AdditionalMassUnit, typeof(UnitId));            
            info.AddValue("AdditionalInertiaUnit", AdditionalInertiaUnit, typeof(UnitId));
            info.AddValue("AdditionalForceUnit", AdditionalForceUnit, typeof(UnitId));
            info.AddValue("AdditionalTorqueUnit", AdditionalTorqueUnit, typeof(UnitId));
            info.AddValue("AdditionalAngleUnit", AdditionalAngleUnit, typeof(UnitId));            
            info.AddValue("JerkUnit", JerkUnit, typeof(UnitId));
            info.AddValue("RoundingTimeUnit", RoundingTimeUnit, typeof(UnitId));
        }
        #endregion
        
        /// <summary>
        /// The field initializer runs before the body of any constructor that does not chain with
        /// this(...). The instance is therefore ready when the fill methods use it. It is also
        /// created during deserialization, although it is not used there.
        /// </summary>
        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();

        /// <summary> Default Constructor</summary>
        public MotionProfileTableUnits() : this(ModelType.LinearModel) {}

        /// <param name="modelType">Constructor with instance model type.</param>
        public MotionProfileTableUnits(ModelType modelType)
        {
            // The parameterless constructor chains here with LinearModel, so a default instance
            // gets linear units.
            switch (modelType)
            {
                // FillCommon and FillRotary set disjoint properties. Each branch therefore sets
                // all twenty units, and the order of the two calls does not affect the result.
                case ModelType.RotaryModel:
                    FillCommon();
                    FillRotary();
                    break;
                // LinearDrivenModel falls through and gets the same units as LinearModel.
                case ModelType.LinearDrivenModel:
                case ModelType.LinearModel:
                    FillCommon();
                    FillLinear();
                    break;
                // Any other ModelType value fails construction, so there is no instance with units
                // left unset.
                default:
                    throw new ArgumentException("Invalid model type");
            }
        }

        /// <summary>
        /// Sets the units that do not depend on the model type: six time columns plus the rounding
        /// time, polar distance and angle, and the additional mass, inertia, force, torque and
        /// angle.
        /// </summary>
        private void FillCommon()
        {
            // Each call asks the unit group info for the UI default of the group. All time-based
            // columns therefore start with the same unit.
            DurationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            PauseTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            AccelerationTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            ConstantTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            DecelerationTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            CumulatedTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            // The polar units use the Length and Angle groups in both models, independent of the
            // distance unit chosen below.
            PolarDistanceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
            PolarAngleUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Angle);            
            AdditionalMassUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Mass);
            AdditionalInertiaUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Inertia);
            AdditionalForceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);
            AdditionalTorqueUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);            
            AdditionalAngleUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Angle);
            RoundingTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
        }

        /// <summary>
        /// In the rotary model, distance, velocity, acceleration and jerk are expressed in angular
        /// groups.
        /// </summary>
        private void FillRotary()
        {
            // Distance and position are fixed to AngleFull_round rather than looked up from the
            // Angle group's UI default. They can therefore differ from PolarAngleUnit and
            // AdditionalAngleUnit.
            DistanceUnit = UnitId.AngleFull_round;
            MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularVelocity);
            AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
            DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
            PositionUnit = UnitId.AngleFull_round;
            JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularJerk);
        }

        /// <summary>
        /// The linear counterpart of FillRotary. It sets the same six properties, but every value
        /// here comes from a UI default lookup.
        /// </summary>
        private void FillLinear()
        {
            // Distance and position both use the Length group default, which is the same group
            // FillCommon uses for PolarDistanceUnit.
            DistanceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
            MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Velocity);
            AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
            DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
            PositionUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
            JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Jerk);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>True if equal ot false if not</returns>
        public override bool Equals(object obj)
        {
            // A null or a differently typed object casts to null, and the typed overload then
            // returns false.
            return Equals(obj as MotionProfileTableUnits);
        }
        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns>True if equal ot false if not</returns>
        public bool Equals(MotionProfileTableUnits other)
        {
            // Short-circuits on the first unit that differs. Each of the twenty properties is
            // compared, including the rotary- or linear-specific ones, so a rotary and a linear
            // instance are never equal unless their units were set to match.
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
                   PolarDistanceUnit == other.PolarDistanceUnit &&
                   PolarAngleUnit == other.PolarAngleUnit &&
                   AdditionalMassUnit == other.AdditionalMassUnit &&
                   AdditionalTorqueUnit == other.AdditionalTorqueUnit &&
                   AdditionalForceUnit == other.AdditionalForceUnit &&
                   AdditionalInertiaUnit == other.AdditionalInertiaUnit &&
                   AdditionalAngleUnit == other.AdditionalAngleUnit &&
                   JerkUnit == other.JerkUnit;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        override public int GetHashCode()
        {
            // Adds the same twenty properties that Equals compares. This keeps the rule that equal
            // instances yield equal hash codes.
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
            hash.Add(PolarDistanceUnit);
            hash.Add(PolarAngleUnit);
            hash.Add(AdditionalMassUnit);
            hash.Add(AdditionalTorqueUnit);            
            hash.Add(AdditionalForceUnit);
            hash.Add(AdditionalInertiaUnit);
            hash.Add(AdditionalAngleUnit);
            hash.Add(JerkUnit);

            // The result depends on the order of the Add calls. It is computed on every call, so
            // it reflects any unit changed after construction.
            return hash.ToHashCode();
        }
    }
}
