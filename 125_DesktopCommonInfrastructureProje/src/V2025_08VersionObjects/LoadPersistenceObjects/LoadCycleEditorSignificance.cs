using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// Holds the significances for the whole editor and every cell in the editor.
/// </summary>
[Serializable]
public class LoadCycleEditorSignificance : ISerializable
{
    #region properties
    public byte AdditionalInertiaSignificance { get; set; }

    public byte AccelerationLimitSignificance { get; set; }

    public byte SpeedLimitSignificance { get; set; }

    public List<LoadCycleEditorSegmentSignificance> SectionSignificance { get; set; }
    #endregion  properties

    #region construction
    public LoadCycleEditorSignificance()
    {
        AdditionalInertiaSignificance = (byte)3;
        AccelerationLimitSignificance = (byte)3;
        SpeedLimitSignificance = (byte)3;

        // Starts with an empty list rather than null, so callers can add segment entries without a
        // null check.
        SectionSignificance = [];
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadCycleEditorSignificance" /> class.
    /// (Special constructor for deserialization)
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    protected LoadCycleEditorSignificance(SerializationInfo info, StreamingContext context)
    {
        // The keys and types read here must mirror GetObjectData below; a key absent from the
        // stream makes GetValue throw.
        AdditionalInertiaSignificance = (byte)info.GetValue("AdditionalInertiaSignificance", typeof(byte))!;
        AccelerationLimitSignificance = (byte)info.GetValue("AccelerationLimitSignificance", typeof(byte))!;
        SpeedLimitSignificance = (byte)info.GetValue("SpeedLimitSignificance", typeof(byte))!;

        // The list is read as a whole object, so it may hold any number of segment entries,
        // including none.
        SectionSignificance = (List<LoadCycleEditorSegmentSignificance>)info.GetValue("SectionSignificance",
            typeof(List<LoadCycleEditorSegmentSignificance>))!;
    }
    #endregion construction

    /// <summary>
    /// Perform object serialization data processing.
    /// 
    /// </summary>
    /// <param name="info">SerializationInfo stores all the data needed to serialize or deserialize an object.</param><param name="context">StreamingContext describes the source or destination of a stream.</param><exception cref="T:System.ArgumentNullException">The <paramref name="info">info</paramref> parameter is null.</exception>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info));

        // The three editor-wide significances are stored beside the per-segment list; the list is
        // written as one value under a single key.
        info.AddValue("AdditionalInertiaSignificance", AdditionalInertiaSignificance, typeof(byte));
        info.AddValue("AccelerationLimitSignificance", AccelerationLimitSignificance, typeof(byte));
        info.AddValue("SpeedLimitSignificance", SpeedLimitSignificance, typeof(byte));
        info.AddValue("SectionSignificance", SectionSignificance, typeof(List<LoadCycleEditorSegmentSignificance>));
    }
}
