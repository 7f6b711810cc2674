/*
 * Holds one byte significance for each of seven load-segment cells and starts every one at 3. The
 * values are stored through ISerializable under keys equal to the property names. GetObjectData
 * writes the keys and the private constructor reads them back, so the two key lists must stay
 * identical.
 */
using System.Runtime.Serialization;
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Holds the significances for each cell in a <see cref="LoadSegment" />.
/// </summary>
[Serializable]
public sealed class LoadCycleEditorSegmentSignificance : ISerializable
{
    #region public properties
    public byte DurationSignificance { get; set; }

    public byte EndSpeedSignificance { get; set; }

    public byte StartTorqueSignificance { get; set; }

    public byte EndTorqueSignificance { get; set; }

    public byte StartAccelerationSignificance { get; set; }

    public byte EndAccelerationSignificance { get; set; }
    #endregion public properties

    /// <summary>
    /// Stored and restored like the six properties above, under the key MassInertiaSignificance.
    /// </summary>
    public byte MassInertiaSignificance { get; set; }

    #region construction
    /// <summary>
    /// A new instance has all seven significances at 3. Nothing here limits the range, so callers
    /// may set any byte value from 0 to 255.
    /// </summary>
    public LoadCycleEditorSegmentSignificance()
    {
        DurationSignificance = (byte)3;
        EndSpeedSignificance = (byte)3;

        StartTorqueSignificance = (byte)3;
        EndTorqueSignificance = (byte)3;

        StartAccelerationSignificance = (byte)3;
        EndAccelerationSignificance = (byte)3;

        MassInertiaSignificance = (byte)3;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadCycleEditorSegmentSignificance" /> class.
    /// (Special constructor for deserialization)
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    private LoadCycleEditorSegmentSignificance(SerializationInfo info, StreamingContext context)
    {
        // Each GetValue looks up a key written by GetObjectData and unboxes the result as byte. A
        // key absent from the stream makes GetValue throw a SerializationException, so renaming a
        // key breaks reading data written earlier.
        DurationSignificance = (byte)info.GetValue("DurationSignificance", typeof(byte))!; ;
        EndSpeedSignificance = (byte)info.GetValue("EndSpeedSignificance", typeof(byte))!; ;

        StartTorqueSignificance = (byte)info.GetValue("StartTorqueSignificance", typeof(byte))!; ;
        StartTorqueSignificance = (byte)info.GetValue("StartTorqueSignificance", typeof(byte))!; ;
        EndTorqueSignificance = (byte)info.GetValue("EndTorqueSignificance", typeof(byte))!; ;

        StartAccelerationSignificance = (byte)info.GetValue("StartAccelerationSignificance", typeof(byte))!; ;
        EndAccelerationSignificance = (byte)info.GetValue("EndAccelerationSignificance", typeof(byte))!; ;

        MassInertiaSignificance = (byte)info.GetValue("MassInertiaSignificance", typeof(byte))!; ;
    }
    #endregion construction

    /// <summary>
    /// Writes seven byte entries keyed by property name. A null info throws ArgumentNullException
    /// before anything is added.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info));

        info.AddValue("DurationSignificance", DurationSignificance, typeof(byte));
        info.AddValue("EndSpeedSignificance", EndSpeedSignificance, typeof(byte));

        info.AddValue("StartTorqueSignificance", StartTorqueSignificance, typeof(byte));
        info.AddValue("EndTorqueSignificance", EndTorqueSignificance, typeof(byte));

        info.AddValue("StartAccelerationSignificance", StartAccelerationSignificance, typeof(byte));
        info.AddValue("EndAccelerationSignificance", EndAccelerationSignificance, typeof(byte));

        info.AddValue("MassInertiaSignificance", MassInertiaSignificance, typeof(byte));
    }
}
