/*
 * Holds the editor's overall significance settings: three bytes for additional inertia,
 * acceleration limit and speed limit, each defaulting to 3, plus a list of per-segment
 * LoadCycleEditorSegmentSignificance objects. The list is serialized as one value, so each element
 * goes through its own ISerializable round trip. Equality and hashing include the list through the
 * SequenceEqualSafe and GetEnumerableHashCode helpers from Shared.Common.DomainModel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

/// <summary>
/// The class is not sealed. Its serialization constructor is protected and GetObjectData is
/// virtual, so a derived class can add values by calling the base versions.
/// </summary>
[Serializable]
public class LoadCycleEditorSignificance : ISerializable,
                                           IEquatable<LoadCycleEditorSignificance>
{
    public byte AdditionalInertiaSignificance { set; get; }
    public byte AccelerationLimitSignificance { set; get; }
    public byte SpeedLimitSignificance { set; get; }
    /// <summary>
    /// Starts as an empty list in the public constructor. The setter can replace the whole list.
    /// </summary>
    public List<LoadCycleEditorSegmentSignificance> SectionSignificance { set; get; }

    public LoadCycleEditorSignificance ()
    {
        AdditionalInertiaSignificance = 3;
        AccelerationLimitSignificance = 3;
        SpeedLimitSignificance = 3;
        SectionSignificance = new List<LoadCycleEditorSegmentSignificance> ();
    }

    /// <summary>
    /// Reads the same four keys that GetObjectData writes. A missing key makes GetValue throw.
    /// </summary>
    protected LoadCycleEditorSignificance (SerializationInfo info, StreamingContext context)
    {
        AdditionalInertiaSignificance = (byte) info.GetValue ("AdditionalInertiaSignificance", typeof (byte))!;
        AccelerationLimitSignificance = (byte) info.GetValue ("AccelerationLimitSignificance", typeof (byte))!;
        SpeedLimitSignificance = (byte) info.GetValue ("SpeedLimitSignificance", typeof (byte))!;
        // The list is read back as one object, and its elements are rebuilt by the segment class's
        // private serialization constructor.
        SectionSignificance =
            (List<LoadCycleEditorSegmentSignificance>) info.GetValue ("SectionSignificance", typeof (List<LoadCycleEditorSegmentSignificance>))!;
    }

    /// <inheritdoc />
    public virtual void GetObjectData (SerializationInfo info, StreamingContext context)
    {
        if (info == null) { throw new ArgumentNullException (nameof (info)); }

        info.AddValue ("AdditionalInertiaSignificance", AdditionalInertiaSignificance, typeof (byte));
        info.AddValue ("AccelerationLimitSignificance", AccelerationLimitSignificance, typeof (byte));
        info.AddValue ("SpeedLimitSignificance", SpeedLimitSignificance, typeof (byte));
        // Stores the list as a single value typed as List<LoadCycleEditorSegmentSignificance>,
        // matching the type the constructor requests.
        info.AddValue ("SectionSignificance", SectionSignificance, typeof (List<LoadCycleEditorSegmentSignificance>));
    }

    /// <inheritdoc />
    public override bool Equals (object? obj)
    {
        return Equals (obj as LoadCycleEditorSignificance);
    }

    /// <inheritdoc />
    public bool Equals (LoadCycleEditorSignificance? other)
    {
        // Compares the three bytes directly, then hands the two segment lists to
        // SequenceEqualSafe.
        return other != null &&
            AccelerationLimitSignificance == other.AccelerationLimitSignificance &&
            AdditionalInertiaSignificance == other.AdditionalInertiaSignificance &&
            SpeedLimitSignificance == other.SpeedLimitSignificance &&
            SectionSignificance.SequenceEqualSafe (other.SectionSignificance);
    }

    /// <inheritdoc />
    public override int GetHashCode ()
    {
        // Combines the three bytes with the list's hash from GetEnumerableHashCode, matching the
        // fields Equals uses.
        return HashCode.Combine (AccelerationLimitSignificance,
                                 AdditionalInertiaSignificance,
                                 SpeedLimitSignificance,
                                 SectionSignificance.GetEnumerableHashCode ());
    }
}
