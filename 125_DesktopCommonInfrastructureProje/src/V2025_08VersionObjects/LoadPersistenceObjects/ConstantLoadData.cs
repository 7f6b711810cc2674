/*
 * Holds a constant load as power, torque and speed doubles plus an input-type choice, written
 * either as XML attributes or as ISerializable entries.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class ConstantLoadData : ISerializable
{
    [XmlAttribute("Power")]
    public Double Power { get; set; }

    [XmlAttribute("Torque")]
    public Double Torque { get; set; }

    [XmlAttribute("Speed")]
    public Double Speed { get; set; }

    [XmlAttribute("ConstantLoadInputType")]
    public InputType ConstantLoadInputType { get; set; }

    /// <summary>
    /// NaN marks each quantity as not yet set. NaN compares equal to nothing, itself included, so
    /// test for it with Double.IsNaN. The input type defaults to Power.
    /// </summary>
    public ConstantLoadData()
    {
        Power = Double.NaN;
        Torque = Double.NaN;
        Speed = Double.NaN;
        ConstantLoadInputType = InputType.Power;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        info.AddValue("Power", Power, Power.GetType());
        info.AddValue("Torque", Torque, Torque.GetType());
        info.AddValue("Speed", Speed, Speed.GetType());
        // The enum is stored under the key InputType, not under its property name.
        info.AddValue("InputType", ConstantLoadInputType, ConstantLoadInputType.GetType());
    }
}
