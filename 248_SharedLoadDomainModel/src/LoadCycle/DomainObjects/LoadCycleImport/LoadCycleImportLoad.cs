/*
 * Holds one imported load: its name, brake flag, inertia and friction wrappers, and the
 * LoadSegment and Significances lists. XmlElement on a list property reads repeated elements
 * directly under Load, with no wrapping element.
 */
using System.Xml.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;

[XmlType(TypeName = "Load")]
[Serializable]
public sealed class LoadCycleImportLoad
{
    /// <summary>
    /// Every member starts non-null, so the mapper can dereference them even when the XML omits
    /// those elements.
    /// </summary>
    public LoadCycleImportLoad()
    {
        LoadName = string.Empty;
        LoadSegments = [];
        Significances = [];
        AdditionalInertiaMotorSide = new AdditionalInertiaMotorSide();
        FrictionInBreak = new FrictionInBreak();
    }

    [XmlAttribute("Name")]
    public string LoadName { get; set; }

    [XmlElement("LoadSegment")]
    public LoadSegmentList LoadSegments { get; set; }

    [XmlElement("Significances")]
    public SignificanceList Significances { get; set; }

    [XmlElement("AdditionalInertiaMotorSide")]
    public AdditionalInertiaMotorSide AdditionalInertiaMotorSide { get; set; }

    [XmlElement("FrictionInBreak")]
    public FrictionInBreak FrictionInBreak { get; set; }

    [XmlElement("HasBrakeOn")]
    public bool HasBrakeOn { get; set; }
}
