/*
 * Maps one LoadSegment XML element onto properties, with every value taken from an attribute.
 * Several property names differ from their attribute names: the Torque attributes fill the Effect
 * properties, and StartAccel and EndAccel fill the Acceleration properties. Renaming a property
 * leaves the XML format unchanged, but changing an attribute string breaks reading existing files.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Xml.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;

[Serializable]
[XmlType(TypeName = "LoadSegment")]
public sealed class LoadCycleImportLoadSegment
{
    [XmlAttribute("Duration")]
    public double Duration { get; set; }

    [XmlAttribute("StartSpeed")]
    public double StartSpeed { get; set; }

    [XmlAttribute("EndSpeed")]
    public double EndSpeed { get; set; }

    [XmlAttribute("StartTorque")]
    public double StartEffect { get; set; }

    [XmlAttribute("EndTorque")]
    public double EndEffect { get; set; }

    [XmlAttribute("StartTorqueStatic")]
    public double StartEffectStatic { get; set; }

    [XmlAttribute("EndTorqueStatic")]
    public double EndEffectStatic { get; set; }

    [XmlAttribute("Brake")]
    public bool Brake { get; set; }

    /// <summary>
    /// The XML holds the PauseType enum member's name, not its number.
    /// </summary>
    [XmlAttribute("PauseType")]
    public PauseType PauseType { get; set; }

    [XmlAttribute("MaxInertia")]
    public double MaxInertia { get; set; }

    [XmlAttribute("StartAccel")]
    public double StartAcceleration { get; set; }

    [XmlAttribute("EndAccel")]
    public double EndAcceleration { get; set; }

    [XmlAttribute("AccelRun")]
    public long AccelRun { get; set; }
}
