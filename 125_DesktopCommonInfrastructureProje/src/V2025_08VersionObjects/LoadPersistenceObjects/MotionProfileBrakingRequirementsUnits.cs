/*
 * Holds the display unit for each braking-requirement quantity in linear and rotary variants, plus
 * the unit group of the two maximum-deceleration units. Construction fills every unit with the
 * default UI unit of its group, read from an IUnitGroupInfo that each instance creates through
 * UnitGroupInfoFactory. Serialization stores only the sixteen UnitId values, keyed by property
 * name. The two UnitGroupId properties are not written, and deserialization sets them to the same
 * fixed groups that FillCommon assigns.
 */
using System;
using System.Runtime.Serialization;


namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;
[Serializable]
public class MotionProfileBrakingRequirementsUnits : ISerializable
{
    //linear
    public UnitId MaximumDecelerationUnit { get; set; }

    /// <summary>
    /// Both constructor paths set this to Acceleration; it is not part of the serialized data.
    /// </summary>
    public UnitGroupId MaximumDecelerationUnitGroup { get; set; }

    //rotary
    public UnitId MaximumAngularDecelerationUnit { get; set; }

    /// <summary>
    /// Set to AngularAcceleration on both constructor paths and likewise never serialized.
    /// </summary>
    public UnitGroupId MaximumAngularDecelerationUnitGroup { get; set; }

    public UnitId DurationOfDecelerationUnit { get; set; }

    public UnitId DistanceOfDecelerationUnit { get; set; }

    public UnitId AngularDistanceOfDecelerationUnit { get; set; }

    public UnitId MaximumVelocityUnit { get; set; }

    public UnitId MaximumAngularVelocityUnit { get; set; }

    public UnitId AdditionalMassUnit { get; set; }

    public UnitId AdditionalMomentOfInertiaUnit { get; set; }

    public UnitId AdditionalForceUnit { get; set; }

    public UnitId AdditionalTorqueUnit { get; set; }

    public UnitId AdditionalAngleOfInclinationUnit { get; set; }

    public UnitId KineticAndPotentialEnergyDissipatedUnit { get; set; }

    public UnitId TorqueRequiredForBrakingUnit { get; set; }

    public UnitId ForceRequiredForBrakingUnit { get; set; }

    public UnitId PeakPowerDissipatedUnit { get; set; }

    /// <summary>
    /// Chains to the model-type constructor with LinearModel, so the parameterless path fills units
    /// the same way.
    /// </summary>
    public MotionProfileBrakingRequirementsUnits() : this(ModelType.LinearModel)
    {
    }

    /// <summary>
    /// Field initializers run before any constructor body, so FillCommon can use this instance. The
    /// deserialization constructor also gets one, though it reads units from the stream instead.
    /// </summary>
    private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();

    /// <summary>
    /// Fills every unit and both unit groups through FillCommon.
    /// </summary>
    public MotionProfileBrakingRequirementsUnits(ModelType modelType)
    {
        FillCommon();
    }

    /// <summary>
    /// Each unit is the default UI unit of its group at construction time, so changing a group's
    /// default changes what new instances get. Several properties share a group:
    /// AdditionalTorqueUnit and TorqueRequiredForBrakingUnit both take the Torque default. The two
    /// force units take the Force default, and angular distance and inclination take the PlaneAngle
    /// default.
    /// </summary>
    private void FillCommon()
    {
        // Each group is assigned next to the unit taken from that same group, keeping the pair
        // consistent.
        MaximumDecelerationUnitGroup = UnitGroupId.Acceleration;
        MaximumDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);

        MaximumAngularDecelerationUnitGroup = UnitGroupId.AngularAcceleration;
        MaximumAngularDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);

        DurationOfDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Period);

        DistanceOfDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);

        AngularDistanceOfDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.PlaneAngle);

        MaximumVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Speed);

        MaximumAngularVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularVelocity);

        AdditionalMassUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Mass);

        AdditionalMomentOfInertiaUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MomentOfInertia);

        AdditionalTorqueUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);

        AdditionalForceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);

        AdditionalAngleOfInclinationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.PlaneAngle);

        KineticAndPotentialEnergyDissipatedUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Energy);

        TorqueRequiredForBrakingUnit =
            _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);

        ForceRequiredForBrakingUnit =
            _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);

        PeakPowerDissipatedUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Power);
    }

    /// <summary>
    /// Writes all sixteen UnitId properties. The interpolated nameof keys equal the plain property
    /// names, so renaming a property changes its key, and data written under the old name will no
    /// longer be found on reading.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info is null)
            throw new ArgumentNullException(nameof(info));

        info.AddValue($"{nameof(MaximumDecelerationUnit)}", MaximumDecelerationUnit, typeof(UnitId));
        info.AddValue($"{nameof(MaximumAngularDecelerationUnit)}", MaximumAngularDecelerationUnit, typeof(UnitId));

        info.AddValue($"{nameof(DurationOfDecelerationUnit)}", DurationOfDecelerationUnit, typeof(UnitId));

        info.AddValue($"{nameof(DistanceOfDecelerationUnit)}", DistanceOfDecelerationUnit, typeof(UnitId));
        info.AddValue($"{nameof(AngularDistanceOfDecelerationUnit)}", AngularDistanceOfDecelerationUnit, typeof(UnitId));

        info.AddValue($"{nameof(MaximumVelocityUnit)}", MaximumVelocityUnit, typeof(UnitId));
        info.AddValue($"{nameof(MaximumAngularVelocityUnit)}", MaximumAngularVelocityUnit, typeof(UnitId));

        info.AddValue($"{nameof(AdditionalMassUnit)}", AdditionalMassUnit, typeof(UnitId));
        info.AddValue($"{nameof(AdditionalMomentOfInertiaUnit)}", AdditionalMomentOfInertiaUnit, typeof(UnitId));

        info.AddValue($"{nameof(AdditionalForceUnit)}", AdditionalForceUnit, typeof(UnitId));
        info.AddValue($"{nameof(AdditionalTorqueUnit)}", AdditionalTorqueUnit, typeof(UnitId));

        info.AddValue($"{nameof(AdditionalAngleOfInclinationUnit)}", AdditionalAngleOfInclinationUnit, typeof(UnitId));

        info.AddValue($"{nameof(KineticAndPotentialEnergyDissipatedUnit)}",
            KineticAndPotentialEnergyDissipatedUnit,
            typeof(UnitId));

        info.AddValue($"{nameof(TorqueRequiredForBrakingUnit)}",
            TorqueRequiredForBrakingUnit,
            typeof(UnitId));

        info.AddValue($"{nameof(ForceRequiredForBrakingUnit)}",
            ForceRequiredForBrakingUnit,
            typeof(UnitId));

        info.AddValue($"{nameof(PeakPowerDissipatedUnit)}", PeakPowerDissipatedUnit, typeof(UnitId));
    }

    /// <summary>
    /// Unit groups are not stored; they are set as in the other constructors, and _unitGroupInfo is
    /// still created by its field initializer.
    /// </summary>
    public MotionProfileBrakingRequirementsUnits(SerializationInfo info, StreamingContext context)
    {
        // Reads the sixteen keys written by GetObjectData. FillCommon is not called here, so every
        // unit must be present in the stream or GetValue throws SerializationException.
        MaximumDecelerationUnit = (UnitId)info.GetValue($"{nameof(MaximumDecelerationUnit)}", typeof(UnitId))!;
        MaximumAngularDecelerationUnit = (UnitId)info.GetValue($"{nameof(MaximumAngularDecelerationUnit)}", typeof(UnitId))!;

        DurationOfDecelerationUnit = (UnitId)info.GetValue($"{nameof(DurationOfDecelerationUnit)}", typeof(UnitId))!;

        DistanceOfDecelerationUnit = (UnitId)info.GetValue($"{nameof(DistanceOfDecelerationUnit)}", typeof(UnitId))!;
        AngularDistanceOfDecelerationUnit = (UnitId)info.GetValue($"{nameof(AngularDistanceOfDecelerationUnit)}", typeof(UnitId))!;

        MaximumVelocityUnit = (UnitId)info.GetValue($"{nameof(MaximumVelocityUnit)}", typeof(UnitId))!;
        MaximumAngularVelocityUnit = (UnitId)info.GetValue($"{nameof(MaximumAngularVelocityUnit)}", typeof(UnitId))!;

        AdditionalMassUnit = (UnitId)info.GetValue($"{nameof(AdditionalMassUnit)}", typeof(UnitId))!;
        AdditionalMomentOfInertiaUnit = (UnitId)info.GetValue($"{nameof(AdditionalMomentOfInertiaUnit)}", typeof(UnitId))!;

        AdditionalForceUnit = (UnitId)info.GetValue($"{nameof(AdditionalForceUnit)}", typeof(UnitId))!;
        AdditionalTorqueUnit = (UnitId)info.GetValue($"{nameof(AdditionalTorqueUnit)}", typeof(UnitId))!;

        AdditionalAngleOfInclinationUnit = (UnitId)info.GetValue($"{nameof(AdditionalAngleOfInclinationUnit)}", typeof(UnitId))!;

        KineticAndPotentialEnergyDissipatedUnit = (UnitId)info.GetValue($"{nameof(KineticAndPotentialEnergyDissipatedUnit)}",
            typeof(UnitId))!;

        TorqueRequiredForBrakingUnit = (UnitId)info.GetValue($"{nameof(TorqueRequiredForBrakingUnit)}", typeof(UnitId))!;

        ForceRequiredForBrakingUnit = (UnitId)info.GetValue($"{nameof(ForceRequiredForBrakingUnit)}", typeof(UnitId))!;

        PeakPowerDissipatedUnit = (UnitId)info.GetValue($"{nameof(PeakPowerDissipatedUnit)}", typeof(UnitId))!;

        // These are the same groups FillCommon assigns, so a restored object and a freshly built
        // one agree on both groups.
        MaximumDecelerationUnitGroup = UnitGroupId.Acceleration;
        MaximumAngularDecelerationUnitGroup = UnitGroupId.AngularAcceleration;
    }

}
