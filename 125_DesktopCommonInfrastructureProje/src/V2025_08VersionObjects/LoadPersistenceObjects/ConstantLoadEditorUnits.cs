/*
 * Stores the display units chosen for four constant-load inputs (power, torque, speed and
 * additional inertia). It writes them to and reads them from SerializationInfo under keys equal to
 * the property names.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class ConstantLoadEditorUnits : ISerializable
{
    public UnitId PowerUnit { get; set; }
    public UnitId TorqueUnit { get; set; }
    public UnitId SpeedUnit { get; set; }
    public UnitId AdditionalInertiaUnit { get; set; }

    /// <summary>
    /// A new object starts with UnitId.Power_kW, UnitId.Torque_Nm, UnitId.RotationalSpeed_min and
    /// UnitId.MomentOfInertia_kgxSqrMeter. Deserialization does not run this constructor, so these
    /// defaults apply only to newly created objects.
    /// </summary>
    public ConstantLoadEditorUnits()
    {
        PowerUnit = UnitId.Power_kW;
        TorqueUnit = UnitId.Torque_Nm;
        SpeedUnit = UnitId.RotationalSpeed_min;
        AdditionalInertiaUnit = UnitId.MomentOfInertia_kgxSqrMeter;
    }

    /// <summary>
    /// Each key is read with GetValue, which throws SerializationException when the key is absent,
    /// so all four entries must be in the stream.
    /// </summary>
    public ConstantLoadEditorUnits(SerializationInfo info, StreamingContext context)
    {
        PowerUnit = (UnitId)info.GetValue("PowerUnit", typeof(UnitId));
        TorqueUnit = (UnitId)info.GetValue("TorqueUnit", typeof(UnitId));
        SpeedUnit = (UnitId)info.GetValue("SpeedUnit", typeof(UnitId));
        AdditionalInertiaUnit = (UnitId)info.GetValue("AdditionalInertiaUnit", typeof(UnitId));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("PowerUnit", PowerUnit, typeof(UnitId));
        info.AddValue("TorqueUnit", TorqueUnit, typeof(UnitId));
        info.AddValue("SpeedUnit", SpeedUnit, typeof(UnitId));
        info.AddValue("AdditionalInertiaUnit", AdditionalInertiaUnit, typeof(UnitId));
    }
}
