/*
 * Keeps four byte settings for the constant load editor, one each for additional inertia, speed,
 * torque and power, and round-trips them through ISerializable.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class ConstantLoadEditorSignificance : ISerializable
{
    public Byte AdditionalInertiaSignificance { get; set; }

    public Byte SpeedSignificance { get; set; }

    public Byte TorqueSignificance { get; set; }

    public Byte PowerSignificance { get; set; }

    /// <summary>
    /// New instances start every setting at 3; deserialized ones take whatever bytes were stored.
    /// </summary>
    public ConstantLoadEditorSignificance()
    {
        AdditionalInertiaSignificance = 3;
        SpeedSignificance = 3;
        TorqueSignificance = 3;
        PowerSignificance = 3;
    }

    /// <summary>
    /// Keys and types must match GetObjectData. Each entry was added as Byte, so GetValue with
    /// typeof(Byte) returns a boxed byte that the cast unboxes. A missing key throws.
    /// </summary>
    public ConstantLoadEditorSignificance(SerializationInfo info, StreamingContext context)
    {
        AdditionalInertiaSignificance = (Byte)info.GetValue("AdditionalInertiaSignificance", typeof(Byte))!;
        SpeedSignificance = (Byte)info.GetValue("SpeedSignificance", typeof(Byte))!;
        TorqueSignificance = (Byte)info.GetValue("TorqueSignificance", typeof(Byte))!;
        PowerSignificance = (Byte)info.GetValue("PowerSignificance", typeof(Byte))!;
    }

    /// <summary>
    /// A null info is rejected before any entry is written.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("AdditionalInertiaSignificance", AdditionalInertiaSignificance, typeof(Byte));
        info.AddValue("SpeedSignificance", SpeedSignificance, typeof(Byte));
        info.AddValue("TorqueSignificance", TorqueSignificance, typeof(Byte));
        info.AddValue("PowerSignificance", PowerSignificance, typeof(Byte));
    }
}
