/*
 * Records the display unit chosen for each field of the load characteristic editor: three speeds,
 * base torque and power, the four overload values, and five units for the further load points. The
 * parameterless constructor gives every speed UnitId.RotationalSpeed_min, every torque
 * UnitId.Torque_Nm and every power UnitId.Power_kW. The ISerializable constructor and
 * GetObjectData exchange all fourteen units under keys equal to the property names.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class LoadCharacteristicEditorUnits : ISerializable
{
    public UnitId MinLoadSpeedUnit { get; set; }
    public UnitId CornerLoadSpeedUnit { get; set; }
    public UnitId MaxLoadSpeedUnit { get; set; }
    public UnitId BaseLoadTorqueUnit { get; set; }
    public UnitId BaseLoadPowerUnit { get; set; }
    public UnitId OverloadTorqueAtCornerLoadSpeedUnit { get; set; }
    public UnitId OverloadTorqueAtMaxLoadSpeedUnit { get; set; }
    public UnitId OverloadPowerAtCornerLoadSpeedUnit { get; set; }
    public UnitId OverloadPowerAtMaxLoadSpeedUnit { get; set; }
    /// <summary>
    /// The five FurtherLoadPoints units cover base torque, base power, overload power, overload
    /// torque and load speed. No unit is kept for each individual point.
    /// </summary>
    public UnitId FurtherLoadPointsBaseTorqueUnit { get; set; }
    public UnitId FurtherLoadPointsBasePowerUnit { get; set; }
    public UnitId FurtherLoadPointsOverloadPowerUnit { get; set; }
    public UnitId FurtherLoadPointsOverloadTorqueUnit { get; set; }
    public UnitId FurtherLoadPointsLoadSpeedUnit { get; set; }

    /// <summary>
    /// These defaults apply only to new objects, because the deserialization constructor does not
    /// call this one.
    /// </summary>
    public LoadCharacteristicEditorUnits()
    {
        MinLoadSpeedUnit = UnitId.RotationalSpeed_min;
        CornerLoadSpeedUnit = UnitId.RotationalSpeed_min;
        MaxLoadSpeedUnit = UnitId.RotationalSpeed_min;
        BaseLoadTorqueUnit = UnitId.Torque_Nm;
        BaseLoadPowerUnit = UnitId.Power_kW;
        OverloadTorqueAtCornerLoadSpeedUnit = UnitId.Torque_Nm;
        OverloadTorqueAtMaxLoadSpeedUnit = UnitId.Torque_Nm;
        OverloadPowerAtCornerLoadSpeedUnit = UnitId.Power_kW;
        OverloadPowerAtMaxLoadSpeedUnit = UnitId.Power_kW;
        FurtherLoadPointsBaseTorqueUnit = UnitId.Torque_Nm;
        FurtherLoadPointsBasePowerUnit = UnitId.Power_kW;
        FurtherLoadPointsOverloadPowerUnit = UnitId.Power_kW;
        FurtherLoadPointsOverloadTorqueUnit = UnitId.Torque_Nm;
        FurtherLoadPointsLoadSpeedUnit = UnitId.RotationalSpeed_min;
    }

    /// <summary>
    /// All fourteen keys are required. GetValue throws SerializationException for any missing key,
    /// so a stream that lacks one of them cannot be read by this constructor.
    /// </summary>
    public LoadCharacteristicEditorUnits(SerializationInfo info, StreamingContext context)
    {
        MinLoadSpeedUnit = (UnitId)info.GetValue("MinLoadSpeedUnit", typeof(UnitId));
        CornerLoadSpeedUnit = (UnitId)info.GetValue("CornerLoadSpeedUnit", typeof(UnitId));
        MaxLoadSpeedUnit = (UnitId)info.GetValue("MaxLoadSpeedUnit", typeof(UnitId));
        BaseLoadTorqueUnit = (UnitId)info.GetValue("BaseLoadTorqueUnit", typeof(UnitId));
        BaseLoadPowerUnit = (UnitId)info.GetValue("BaseLoadPowerUnit", typeof(UnitId));
        OverloadTorqueAtCornerLoadSpeedUnit = (UnitId)info.GetValue("OverloadTorqueAtCornerLoadSpeedUnit", typeof(UnitId));
        OverloadTorqueAtMaxLoadSpeedUnit = (UnitId)info.GetValue("OverloadTorqueAtMaxLoadSpeedUnit", typeof(UnitId));
        OverloadPowerAtCornerLoadSpeedUnit = (UnitId)info.GetValue("OverloadPowerAtCornerLoadSpeedUnit", typeof(UnitId));
        OverloadPowerAtMaxLoadSpeedUnit = (UnitId)info.GetValue("OverloadPowerAtMaxLoadSpeedUnit", typeof(UnitId));
        FurtherLoadPointsBaseTorqueUnit = (UnitId)info.GetValue("FurtherLoadPointsBaseTorqueUnit", typeof(UnitId));
        FurtherLoadPointsBasePowerUnit = (UnitId)info.GetValue("FurtherLoadPointsBasePowerUnit", typeof(UnitId));
        FurtherLoadPointsOverloadPowerUnit = (UnitId)info.GetValue("FurtherLoadPointsOverloadPowerUnit", typeof(UnitId));
        FurtherLoadPointsOverloadTorqueUnit = (UnitId)info.GetValue("FurtherLoadPointsOverloadTorqueUnit", typeof(UnitId));
        FurtherLoadPointsLoadSpeedUnit = (UnitId)info.GetValue("FurtherLoadPointsLoadSpeedUnit", typeof(UnitId));
    }

    /// <summary>
    /// Keys are written in a different order from the read order, which does not matter because
    /// lookup is by name. A new unit property needs a matching key both here and in the
    /// deserialization constructor, or reading will throw.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("BaseLoadTorqueUnit", BaseLoadTorqueUnit, typeof(UnitId));
        info.AddValue("BaseLoadPowerUnit", BaseLoadPowerUnit, typeof(UnitId));
        info.AddValue("MinLoadSpeedUnit", MinLoadSpeedUnit, typeof(UnitId));
        info.AddValue("CornerLoadSpeedUnit", CornerLoadSpeedUnit, typeof(UnitId));
        info.AddValue("MaxLoadSpeedUnit", MaxLoadSpeedUnit, typeof(UnitId));
        info.AddValue("OverloadTorqueAtCornerLoadSpeedUnit", OverloadTorqueAtCornerLoadSpeedUnit, typeof(UnitId));
        info.AddValue("OverloadTorqueAtMaxLoadSpeedUnit", OverloadTorqueAtMaxLoadSpeedUnit, typeof(UnitId));
        info.AddValue("OverloadPowerAtCornerLoadSpeedUnit", OverloadPowerAtCornerLoadSpeedUnit, typeof(UnitId));
        info.AddValue("OverloadPowerAtMaxLoadSpeedUnit", OverloadPowerAtMaxLoadSpeedUnit, typeof(UnitId));
        info.AddValue("FurtherLoadPointsBaseTorqueUnit", FurtherLoadPointsBaseTorqueUnit, typeof(UnitId));
        info.AddValue("FurtherLoadPointsOverloadTorqueUnit", FurtherLoadPointsOverloadTorqueUnit, typeof(UnitId));
        info.AddValue("FurtherLoadPointsBasePowerUnit", FurtherLoadPointsBasePowerUnit, typeof(UnitId));
        info.AddValue("FurtherLoadPointsOverloadPowerUnit", FurtherLoadPointsOverloadPowerUnit, typeof(UnitId));
        info.AddValue("FurtherLoadPointsLoadSpeedUnit", FurtherLoadPointsLoadSpeedUnit, typeof(UnitId));
    }
}
