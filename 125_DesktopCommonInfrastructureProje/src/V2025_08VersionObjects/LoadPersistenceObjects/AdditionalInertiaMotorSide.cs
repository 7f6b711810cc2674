/*
 * Holds one double that XML serialization writes and reads as the attribute named Value.
 */
using System;
using System.Xml.Serialization;

// ReSharper disable once CheckNamespace

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class AdditionalInertiaMotorSide
{
    [XmlAttribute("Value")]
    public Double Value { get; set; }
}
