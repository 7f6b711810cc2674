/*
 * Top-level container that pairs a version number with one Load. It can be serialized by
 * XmlSerializer, as the Sz3Export root with a Version attribute and a Load element, and also
 * through ISerializable.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
[XmlRootAttribute("Sz3Export")]
public class LoadCycleData : ISerializable
{
    [XmlAttribute("Version")]
    public double Version { get; set; }

    [XmlElement("Load")]
    public Load Load { get; set; }

    /// <summary>
    /// XmlSerializer needs this public parameterless constructor. Version starts at 0 and Load
    /// starts non-null.
    /// </summary>
    public LoadCycleData()
    {
        Version = 0;
        Load = new Load();
    }
    protected LoadCycleData(SerializationInfo info, StreamingContext context)
    {
        Version = (double)info.GetValue("Version", typeof(double));
        Load = (Load)info.GetValue("Load", typeof(Load));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("Version", Version, typeof(double));
        info.AddValue("Load", Load, typeof(Load));
    }
}
