/*
 * Holds one named load for XML persistence: its segments, significances, motor-side additional
 * inertia, friction in brake and a brake flag, mapped to a Name attribute and child elements.
 */
using System;
using System.Xml.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class Load
{
    /// <summary>
    /// XmlSerializer calls this constructor first and then overwrites only the members present in
    /// the XML. Children absent from the XML therefore keep these empty instances, and the name
    /// stays an empty string, not null.
    /// </summary>
    public Load()
    {
        LoadName = string.Empty;
        LoadSegments = new LoadSegmentList();
        Significances = new SignificanceList();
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
