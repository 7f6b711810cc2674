using System.Xml.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

/// <summary>
/// XmlAttribute names are the stored format: StartEffect and EndEffect are written as StartTorque
/// and EndTorque, so renaming a property keeps old files readable only while the attribute name
/// stays the same.
/// </summary>
public sealed class LoadSegment
{
    #region properties
    /// <summary>
    /// The duration of the segment in seconds.
    /// </summary>
    [XmlAttribute("Duration")]
    public double Duration { get; set; }

    /// <summary>
    /// The speed at the start of the segment.
    /// </summary>
    [XmlAttribute("StartSpeed")]
    public double StartSpeed { get; set; }

    [XmlAttribute("EndSpeed")]
    public double EndSpeed { get; set; }

    [XmlAttribute("StartTorque")]
    public double StartEffect { get; set; }

    [XmlAttribute("EndTorque")]
    public double EndEffect { get; set; }

    /// <summary>
    /// The static torque at the start of the segment.
    /// </summary>
    [XmlAttribute("StartTorqueStatic")]
    public double StartEffectStatic { get; set; }

    /// <summary>
    /// The static torque at the end of the segment.
    /// </summary>
    [XmlAttribute("EndTorqueStatic")]
    public double EndEffectStatic { get; set; }

    /// <summary>
    /// Flag indicates that a brake is visible/invisible.
    /// </summary>
    [XmlAttribute("Brake")]
    public bool Brake { get; set; }

    /// <summary>
    /// The type of a pause.
    /// </summary>
    [XmlAttribute("PauseType")]
    public PauseType PauseType { get; set; }

    /// <summary>
    /// The maximal inertia of the segment.
    /// </summary>
    [XmlAttribute("MaxInertia")]
    public double MaxInertia { get; set; }

    /// <summary>
    /// The acceleration at the start of the segment.
    /// </summary>
    [XmlAttribute("StartAccel")]
    public double StartAcceleration { get; set; }

    /// <summary>
    /// Stored as EndAccel, matching the short StartAccel name above.
    /// </summary>
    [XmlAttribute("EndAccel")]
    public double EndAcceleration { get; set; }

    /// <summary>
    /// AccelRun is a long and is written as an XML attribute of that name.
    /// </summary>
    [XmlAttribute("AccelRun")]
    public long AccelRun { get; set; }
    #endregion properties
}
