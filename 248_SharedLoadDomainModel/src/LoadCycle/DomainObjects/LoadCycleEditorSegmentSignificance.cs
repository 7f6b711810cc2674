/*
 * Holds seven byte significance settings for one load cycle segment, each set to 3 by the public
 * constructor. Serialization runs through ISerializable: GetObjectData writes each value under its
 * property name, and the private constructor reads the same names back. Equality and hashing cover
 * the same seven values, so LoadCycleEditorSignificance can compare lists of these objects element
 * by element.
 */
using System.Runtime.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

/// <summary>
/// Because the class has [Serializable] and implements ISerializable, a formatter calls
/// GetObjectData when writing and the private (SerializationInfo, StreamingContext) constructor
/// when reading, instead of copying fields.
/// </summary>
[Serializable]
public sealed class LoadCycleEditorSegmentSignificance : ISerializable,
                                                         IEquatable<LoadCycleEditorSegmentSignificance>
{
    public byte DurationSignificance { set; get; }
    public byte EndSpeedSignificance { set; get; }
    public byte StartTorqueSignificance { set; get; }
    public byte EndTorqueSignificance { set; get; }
    public byte StartAccelerationSignificance { set; get; }
    public byte EndAccelerationSignificance { set; get; }
    public byte MassInertiaSignificance { set; get; }

    /// <summary>
    /// Every setting starts at 3. The properties accept any byte from 0 to 255, and nothing here
    /// checks the range.
    /// </summary>
    public LoadCycleEditorSegmentSignificance ()
    {
        DurationSignificance = 3;
        EndSpeedSignificance = 3;
        StartTorqueSignificance = 3;
        EndTorqueSignificance = 3;
        StartAccelerationSignificance = 3;
        EndAccelerationSignificance = 3;
        MassInertiaSignificance = 3;
    }

    /// <summary>
    /// Each key string must match one written in GetObjectData. If a key is missing, GetValue
    /// throws a SerializationException. The (byte) cast unboxes the object that GetValue returns.
    /// </summary>
    private LoadCycleEditorSegmentSignificance (SerializationInfo info, StreamingContext context)
    {
        DurationSignificance = (byte) info.GetValue ("DurationSignificance", typeof (byte))!;
        EndSpeedSignificance = (byte) info.GetValue ("EndSpeedSignificance", typeof (byte))!;
        StartTorqueSignificance = (byte) info.GetValue ("StartTorqueSignificance", typeof (byte))!;
        StartTorqueSignificance = (byte) info.GetValue ("StartTorqueSignificance", typeof (byte))!;
        EndTorqueSignificance = (byte) info.GetValue ("EndTorqueSignificance", typeof (byte))!;
        StartAccelerationSignificance = (byte) info.GetValue ("StartAccelerationSignificance", typeof (byte))!;
        EndAccelerationSignificance = (byte) info.GetValue ("EndAccelerationSignificance", typeof (byte))!;
        MassInertiaSignificance = (byte) info.GetValue ("MassInertiaSignificance", typeof (byte))!;
    }

    /// <inheritdoc />
    public void GetObjectData (SerializationInfo info, StreamingContext context)
    {
        // Rejects a null info before any AddValue call, so nothing is half written.
        if (info == null) { throw new ArgumentNullException (nameof (info)); }

        // Each value is stored with typeof(byte), which matches the type the deserializing
        // constructor asks for, so GetValue hands back a boxed byte the cast can unbox.
        info.AddValue ("DurationSignificance", DurationSignificance, typeof (byte));
        info.AddValue ("EndSpeedSignificance", EndSpeedSignificance, typeof (byte));
        info.AddValue ("StartTorqueSignificance", StartTorqueSignificance, typeof (byte));
        info.AddValue ("EndTorqueSignificance", EndTorqueSignificance, typeof (byte));
        info.AddValue ("StartAccelerationSignificance", StartAccelerationSignificance, typeof (byte));
        info.AddValue ("EndAccelerationSignificance", EndAccelerationSignificance, typeof (byte));
        info.AddValue ("MassInertiaSignificance", MassInertiaSignificance, typeof (byte));
    }

    /// <inheritdoc />
    public override bool Equals (object? obj)
    {
        // The as-cast gives null for a null argument or any other type, and the typed overload
        // then returns false.
        return Equals (obj as LoadCycleEditorSegmentSignificance);
    }

    /// <inheritdoc />
    public bool Equals (LoadCycleEditorSegmentSignificance? other)
    {
        // Two instances are equal only when all seven bytes match. The order of the comparisons
        // has no effect on the result.
        return other != null && DurationSignificance == other.DurationSignificance &&
            EndAccelerationSignificance == other.EndAccelerationSignificance &&
            EndSpeedSignificance == other.EndSpeedSignificance &&
            EndTorqueSignificance == other.EndTorqueSignificance &&
            MassInertiaSignificance == other.MassInertiaSignificance &&
            StartAccelerationSignificance == other.StartAccelerationSignificance &&
            StartTorqueSignificance == other.StartTorqueSignificance;
    }

    /// <inheritdoc />
    public override int GetHashCode ()
    {
        // Hashes the same seven values that Equals compares, so equal instances give equal hashes.
        // The properties are settable, so changing one after the instance is placed in a
        // hash-based collection changes its hash.
        return HashCode.Combine (DurationSignificance,
                                 EndAccelerationSignificance,
                                 EndSpeedSignificance,
                                 EndTorqueSignificance,
                                 MassInertiaSignificance,
                                 StartAccelerationSignificance,
                                 StartTorqueSignificance);
    }
}
