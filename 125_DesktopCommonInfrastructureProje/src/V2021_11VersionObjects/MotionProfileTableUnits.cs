/*
 * Records one unit identifier for each column of a motion profile table: distance, position,
 * velocity, acceleration, deceleration, jerk, seven time columns, and the additional mass, force,
 * inertia, torque and angle. The ModelType constructor first sets the model-independent time and
 * load units from the UI default of their unit group, then sets the six motion units either from
 * linear groups or from angular groups, with rotary distance and position fixed to Revolution. The
 * parameterless constructor takes the linear path. Serialization writes and reads all eighteen
 * identifiers by key, and Equals and GetHashCode cover the same eighteen; the unit group helper is
 * part of none of these.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects;

[Serializable]
public class MotionProfileTableUnits : ISerializable, IEquatable<MotionProfileTableUnits>
{
    /// <summary>
    /// Created by a field initializer, so it exists before any constructor body runs, including the
    /// serialization constructor; GetObjectData never writes it, and every instance gets its own.
    /// </summary>
    private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();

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
    /// The AddValue order differs slightly from the property order, which is harmless because
    /// entries are read back by name; every key here must match one read in the serialization
    /// constructor.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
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
        info.AddValue("JerkUnit", JerkUnit, typeof(UnitId));
        info.AddValue("RoundingTimeUnit", RoundingTimeUnit, typeof(UnitId));
    }

    /// <summary>
    /// Reads all eighteen keys; stored data lacking any one of them, RoundingTimeUnit for example,
    /// makes GetValue throw SerializationException and no instance is built.
    /// </summary>
    public MotionProfileTableUnits(SerializationInfo info, StreamingContext context)
    {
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
        AdditionalMassUnit = (UnitId)info.GetValue("AdditionalMassUnit", typeof(UnitId));
        AdditionalInertiaUnit = (UnitId)info.GetValue("AdditionalInertiaUnit", typeof(UnitId));
        AdditionalForceUnit = (UnitId)info.GetValue("AdditionalForceUnit", typeof(UnitId));
        AdditionalTorqueUnit = (UnitId)info.GetValue("AdditionalTorqueUnit", typeof(UnitId));
        AdditionalAngleUnit = (UnitId)info.GetValue("AdditionalAngleUnit", typeof(UnitId));
        JerkUnit = (UnitId)info.GetValue("JerkUnit", typeof(UnitId));
        RoundingTimeUnit = (UnitId)info.GetValue("RoundingTimeUnit", typeof(UnitId));
    }

    /// <summary>
    /// Default is the linear model, so distance-type columns get linear units.
    /// </summary>
    public MotionProfileTableUnits() : this(ModelType.LinearModel)
    {
    }

    /// <summary>
    /// Only LinearModel and RotaryModel are accepted; any other enum value throws
    /// ArgumentException. FillCommon sets twelve properties and each model-specific method sets the
    /// other six, so the sets do not overlap and every identifier is assigned.
    /// </summary>
    public MotionProfileTableUnits(ModelType modelType)
    {
        switch (modelType)
        {
            case ModelType.LinearModel:
                FillCommon();
                FillLinear();
                break;
            case ModelType.RotaryModel:
                FillCommon();
                FillRotary();
                break;
            default:
                throw new ArgumentException("Invalid model type");
        }
    }

    /// <summary>
    /// Model-independent units: all seven time columns share the Time group default, and each
    /// additional load uses the default of its own group.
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
        AdditionalInertiaUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Inertia);
        AdditionalForceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);
        AdditionalTorqueUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);
        AdditionalAngleUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Angle);
        RoundingTimeUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
    }

    /// <summary>
    /// Distance and position are fixed to Revolution instead of a group default, so they do not
    /// follow UI settings; velocity, acceleration, deceleration and jerk use the angular groups.
    /// </summary>
    private void FillRotary()
    {
        DistanceUnit = UnitId.Revolution;
        MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularVelocity);
        AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
        DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
        PositionUnit = UnitId.Revolution;
        JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularJerk);
    }

    /// <summary>
    /// Distance and position both use the Distance group default, and acceleration and deceleration
    /// share the Acceleration group default.
    /// </summary>
    private void FillLinear()
    {
        DistanceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Distance);
        MaxVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Velocity);
        AccelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
        DecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);
        PositionUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Distance);
        JerkUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Jerk);
    }

    /// <summary>
    /// Null or an object of another type becomes null through the as-cast and compares false.
    /// </summary>
    public override bool Equals(object obj)
    {
        return Equals(obj as MotionProfileTableUnits);
    }

    /// <summary>
    /// Compares the eighteen identifiers with ==; the unit group helper is left out, so two
    /// instances with matching identifiers are equal regardless of which helper filled them.
    /// </summary>
    public bool Equals(MotionProfileTableUnits other)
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
    /// Adds the same eighteen identifiers that Equals compares; any property added to Equals must
    /// be added here as well, or equal objects could hash differently.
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
}
