/*
 * One Significances element, read as seven byte attributes. Any attribute missing from the XML
 * keeps its default of 3, because the serializer only assigns the attributes it finds.
 */
using System.Xml.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;

[XmlType(TypeName = "Significances")]
[Serializable]
public class LoadCycleImportSignificances
{
    /// <summary>
    /// An attribute value outside 0–255, such as 300, fails to parse as a byte and makes
    /// deserialization fail.
    /// </summary>
    [XmlAttribute("DurationSignificance")]
    public byte DurationSignificance { get; set; } = 3;
    [XmlAttribute("EndSpeedSignificance")]
    public byte EndSpeedSignificance { get; set; } = 3;
    [XmlAttribute("StartTorqueSignificance")]
    public byte StartTorqueSignificance { get; set; } = 3;
    [XmlAttribute("EndTorqueSignificance")]
    public byte EndTorqueSignificance { get; set; } = 3;
    [XmlAttribute("StartAccelerationSignificance")]
    public byte StartAccelerationSignificance { get; set; } = 3;
    [XmlAttribute("EndAccelerationSignificance")]
    public byte EndAccelerationSignificance { get; set; } = 3;
    [XmlAttribute("MassInertiaSignificance")]
    public byte MassInertiaSignificance { get; set; } = 3;
}
