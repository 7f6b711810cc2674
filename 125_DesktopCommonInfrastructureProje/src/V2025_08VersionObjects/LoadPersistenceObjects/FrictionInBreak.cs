/*
 * Wraps one integer that XmlSerializer writes as the Value attribute of its element.
 */
using System;
using System.Xml.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class FrictionInBreak
{
    [XmlAttribute("Value")]
    public int Value { get; set; }
}
