/*
 * Records which UnitId each column of the load cycle editor table is shown in. Ten settable
 * properties cover the seven per-segment quantities, which match the fields of
 * LoadCycleEditorSegmentSignificance, and the three overall values, which match
 * LoadCycleEditorSignificance's byte settings. The public constructor sets defaults. GetObjectData
 * and the private constructor round-trip the units by property name. Equality and hashing cover
 * all ten units.
 */
using System.Runtime.Serialization;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

/// <summary>
/// Serialization goes through ISerializable rather than field copying, so adding a property means
/// adding it to GetObjectData, the private constructor, Equals and GetHashCode.
/// </summary>
[Serializable]
public sealed class LoadCycleEditorTableUnits : ISerializable,
                                                IEquatable<LoadCycleEditorTableUnits>
{
    /// <summary>
    /// These seven units apply to per-segment columns. AdditionalInertiaUnit, AccelerationLimitUnit
    /// and SpeedLimitUnit apply to the overall values.
    /// </summary>
    public UnitId DurationUnit { set; get; }
    public UnitId EndSpeedUnit { set; get; }
    public UnitId StartTorqueUnit { set; get; }
    public UnitId EndTorqueUnit { set; get; }
    public UnitId StartAccelerationUnit { set; get; }
    public UnitId EndAccelerationUnit { set; get; }
    public UnitId MassInertiaUnit { set; get; }
    public UnitId AdditionalInertiaUnit { set; get; }
    public UnitId AccelerationLimitUnit { set; get; }
    public UnitId SpeedLimitUnit { set; get; }

    /// <summary>
    /// The defaults pair related columns: both speed columns use revolutions per minute, the three
    /// acceleration columns share one unit, both torque columns share one, and both inertia columns
    /// share one.
    /// </summary>
    public LoadCycleEditorTableUnits ()
    {
        DurationUnit = UnitId.Second;
        EndSpeedUnit = UnitId.RotationalSpeed_RevolutionsPerMinute;
        StartTorqueUnit = UnitId.Torque_NewtonMeterKilo;
        EndTorqueUnit = UnitId.Torque_NewtonMeterKilo;
        StartAccelerationUnit = UnitId.Acceleration_MeterPerSecondSquaredKilo;
        EndAccelerationUnit = UnitId.Acceleration_MeterPerSecondSquaredKilo;
        MassInertiaUnit = UnitId.Inertia_KilogramSquareMeterKilo;
        AdditionalInertiaUnit = UnitId.Inertia_KilogramSquareMeterKilo;
        AccelerationLimitUnit = UnitId.Acceleration_MeterPerSecondSquaredKilo;
        SpeedLimitUnit = UnitId.RotationalSpeed_RevolutionsPerMinute;
    }

    /// <summary>
    /// The constructor is private because the class is sealed and only the serializer calls it.
    /// Each key must match one written by GetObjectData.
    /// </summary>
    private LoadCycleEditorTableUnits (SerializationInfo info, StreamingContext context)
    {
        // GetValue is asked for typeof(UnitId), the type stored by GetObjectData, and the cast
        // unboxes the result.
        DurationUnit = (UnitId) info.GetValue ("DurationUnit", typeof (UnitId))!;
        EndSpeedUnit = (UnitId) info.GetValue ("EndSpeedUnit", typeof (UnitId))!;
        StartTorqueUnit = (UnitId) info.GetValue ("StartTorqueUnit", typeof (UnitId))!;
        StartTorqueUnit = (UnitId) info.GetValue ("StartTorqueUnit", typeof (UnitId))!;
        EndTorqueUnit = (UnitId) info.GetValue ("EndTorqueUnit", typeof (UnitId))!;
        StartAccelerationUnit = (UnitId) info.GetValue ("StartAccelerationUnit", typeof (UnitId))!;
        EndAccelerationUnit = (UnitId) info.GetValue ("EndAccelerationUnit", typeof (UnitId))!;
        MassInertiaUnit = (UnitId) info.GetValue ("MassInertiaUnit", typeof (UnitId))!;
        AdditionalInertiaUnit = (UnitId) info.GetValue ("AdditionalInertiaUnit", typeof (UnitId))!;
        AccelerationLimitUnit = (UnitId) info.GetValue ("AccelerationLimitUnit", typeof (UnitId))!;
        SpeedLimitUnit = (UnitId) info.GetValue ("SpeedLimitUnit", typeof (UnitId))!;
    }

    /// <inheritdoc />
    public void GetObjectData (SerializationInfo info, StreamingContext context)
    {
        // Rejects a null info before writing any value.
        if (info == null) { throw new ArgumentNullException (nameof (info)); }

        // Each unit is stored under its property name with typeof(UnitId). The private constructor
        // depends on these exact names.
        info.AddValue ("DurationUnit", DurationUnit, typeof (UnitId));
        info.AddValue ("EndSpeedUnit", EndSpeedUnit, typeof (UnitId));
        info.AddValue ("StartTorqueUnit", StartTorqueUnit, typeof (UnitId));
        info.AddValue ("EndTorqueUnit", EndTorqueUnit, typeof (UnitId));
        info.AddValue ("StartAccelerationUnit", StartAccelerationUnit, typeof (UnitId));
        info.AddValue ("EndAccelerationUnit", EndAccelerationUnit, typeof (UnitId));
        info.AddValue ("MassInertiaUnit", MassInertiaUnit, typeof (UnitId));
        info.AddValue ("AdditionalInertiaUnit", AdditionalInertiaUnit, typeof (UnitId));
        info.AddValue ("AccelerationLimitUnit", AccelerationLimitUnit, typeof (UnitId));
        info.AddValue ("SpeedLimitUnit", SpeedLimitUnit, typeof (UnitId));
    }

    /// <inheritdoc />
    public override bool Equals (object? obj)
    {
        // A null argument or a different type gives null here, and the typed overload then returns
        // false.
        return Equals (obj as LoadCycleEditorTableUnits);
    }

    /// <inheritdoc />
    public bool Equals (LoadCycleEditorTableUnits? other)
    {
        // The instances are equal only when all ten units match.
        return other != null && DurationUnit == other.DurationUnit &&
            EndAccelerationUnit == other.EndAccelerationUnit && EndSpeedUnit == other.EndSpeedUnit &&
            EndTorqueUnit == other.EndTorqueUnit && MassInertiaUnit == other.MassInertiaUnit &&
            StartAccelerationUnit == other.StartAccelerationUnit && StartTorqueUnit == other.StartTorqueUnit &&
            AdditionalInertiaUnit == other.AdditionalInertiaUnit &&
            AccelerationLimitUnit == other.AccelerationLimitUnit && SpeedLimitUnit == other.SpeedLimitUnit;
    }

    /// <inheritdoc />
    public override int GetHashCode ()
    {
        // Ten values are hashed, and HashCode.Combine accepts at most eight, so the hash is built
        // step by step with Add.
        var hashCode = new HashCode ();
        hashCode.Add (DurationUnit);
        hashCode.Add (EndAccelerationUnit);
        hashCode.Add (EndSpeedUnit);
        hashCode.Add (EndTorqueUnit);
        hashCode.Add (MassInertiaUnit);
        hashCode.Add (StartAccelerationUnit);
        hashCode.Add (StartTorqueUnit);
        hashCode.Add (AdditionalInertiaUnit);
        hashCode.Add (AccelerationLimitUnit);
        hashCode.Add (SpeedLimitUnit);
        // Adds the same ten units that Equals compares, so equal instances hash equally.
        return hashCode.ToHashCode ();
    }
}
