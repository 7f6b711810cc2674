/*
 * Holds the unit for each load-table cell, plus three editor-wide values: additional inertia,
 * acceleration limit and speed limit. The public constructor sets defaults, and all ten are stored
 * through ISerializable with the property names as keys. The private constructor reads back
 * exactly the keys GetObjectData writes, so adding a unit means adding it in both places.
 */
using System.Runtime.Serialization;


namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Stores the default units for the cells in the <see cref="LoadSegment" /> table.
/// </summary>
[Serializable]
public sealed class LoadCycleEditorTableUnits : ISerializable
{
    #region properties
    public UnitId DurationUnit { get; set; }

    public UnitId EndSpeedUnit { get; set; }

    public UnitId StartTorqueUnit { get; set; }

    public UnitId EndTorqueUnit { get; set; }

    public UnitId StartAccelerationUnit { get; set; }

    public UnitId EndAccelerationUnit { get; set; }

    public UnitId MassInertiaUnit { get; set; }

    public UnitId AdditionalInertiaUnit { get; set; }

    public UnitId AccelerationLimitUnit { get; set; }

    public UnitId SpeedLimitUnit { get; set; }
    #endregion properties

    #region construction
    /// <summary>
    /// Defaults pick one UnitId per quantity: Period_s for duration and RotationalSpeed_min for
    /// speeds. Torques get Torque_Nm, both accelerations get the rotations-per-square-second unit,
    /// and both inertias get the kg·m² unit.
    /// </summary>
    public LoadCycleEditorTableUnits()
    {
        DurationUnit = UnitId.Period_s;
        EndSpeedUnit = UnitId.RotationalSpeed_min;

        StartTorqueUnit = UnitId.Torque_Nm;
        EndTorqueUnit = UnitId.Torque_Nm;

        StartAccelerationUnit = UnitId.AngularAcceleration_Rotations_per_SqrSecond;
        EndAccelerationUnit = UnitId.AngularAcceleration_Rotations_per_SqrSecond;

        MassInertiaUnit = UnitId.MomentOfInertia_kgxSqrMeter;
        AdditionalInertiaUnit = UnitId.MomentOfInertia_kgxSqrMeter;
        // The acceleration limit shares the default unit of the acceleration cells, and the speed
        // limit below shares the default of EndSpeedUnit.
        AccelerationLimitUnit = UnitId.AngularAcceleration_Rotations_per_SqrSecond;

        SpeedLimitUnit = UnitId.RotationalSpeed_min;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadCycleEditorTableUnits" /> class.
    /// (Special constructor for deserialization)
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private LoadCycleEditorTableUnits(SerializationInfo info, StreamingContext context)
    {
        // Each entry is unboxed as UnitId, so the stream must hold the enum value GetObjectData
        // wrote. A missing key makes GetValue throw SerializationException.
        DurationUnit = (UnitId)info.GetValue("DurationUnit", typeof(UnitId))!;
        EndSpeedUnit = (UnitId)info.GetValue("EndSpeedUnit", typeof(UnitId))!;

        StartTorqueUnit = (UnitId)info.GetValue("StartTorqueUnit", typeof(UnitId))!;
        StartTorqueUnit = (UnitId)info.GetValue("StartTorqueUnit", typeof(UnitId))!;
        EndTorqueUnit = (UnitId)info.GetValue("EndTorqueUnit", typeof(UnitId))!;

        StartAccelerationUnit = (UnitId)info.GetValue("StartAccelerationUnit", typeof(UnitId))!;
        EndAccelerationUnit = (UnitId)info.GetValue("EndAccelerationUnit", typeof(UnitId))!;

        MassInertiaUnit = (UnitId)info.GetValue("MassInertiaUnit", typeof(UnitId))!;
        AdditionalInertiaUnit = (UnitId)info.GetValue("AdditionalInertiaUnit", typeof(UnitId))!;
        AccelerationLimitUnit = (UnitId)info.GetValue("AccelerationLimitUnit", typeof(UnitId))!;

        SpeedLimitUnit = (UnitId)info.GetValue("SpeedLimitUnit", typeof(UnitId))!;
    }
    #endregion construction

    /// <summary>
    /// Writes ten UnitId entries keyed by property name after rejecting a null info.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info));

        info.AddValue("DurationUnit", DurationUnit, typeof(UnitId));
        info.AddValue("EndSpeedUnit", EndSpeedUnit, typeof(UnitId));

        info.AddValue("StartTorqueUnit", StartTorqueUnit, typeof(UnitId));
        info.AddValue("EndTorqueUnit", EndTorqueUnit, typeof(UnitId));

        info.AddValue("StartAccelerationUnit", StartAccelerationUnit, typeof(UnitId));
        info.AddValue("EndAccelerationUnit", EndAccelerationUnit, typeof(UnitId));

        info.AddValue("MassInertiaUnit", MassInertiaUnit, typeof(UnitId));
        info.AddValue("AdditionalInertiaUnit", AdditionalInertiaUnit, typeof(UnitId));
        info.AddValue("AccelerationLimitUnit", AccelerationLimitUnit, typeof(UnitId));

        info.AddValue("SpeedLimitUnit", SpeedLimitUnit, typeof(UnitId));
    }
}
