/*
 * Root of an imported XML document: the Sz3Export element carries a Version attribute and one Load
 * element. The class also implements ISerializable, writing and reading these same two values
 * under fixed names.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;

[Serializable]
[XmlType(TypeName = "LoadCycleData")]
[XmlRoot(ElementName = "Sz3Export")]
public class LoadCycleImportData : ISerializable
{
    [XmlAttribute("Version")]
    public double Version { get; set; }

    [XmlElement("Load")]
    public LoadCycleImportLoad Load { get; set; }

    /// <summary>
    /// A new instance starts at version 0 with an empty Load, so Load is never null right after
    /// construction.
    /// </summary>
    public LoadCycleImportData()
    {
        Version = 0;
        Load = new LoadCycleImportLoad();
    }

    /// <summary>
    /// Deserialization constructor; the names "Version" and "Load" must match those written in
    /// GetObjectData, or GetValue throws.
    /// </summary>
    protected LoadCycleImportData(SerializationInfo info, StreamingContext context)
    {
        Version = (double)info.GetValue("Version", typeof(double))!;
        Load = (LoadCycleImportLoad)info.GetValue("Load", typeof(LoadCycleImportLoad))!;
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        info.AddValue("Version", Version, typeof(double));
        info.AddValue("Load", Load, typeof(LoadCycleImportLoad));
    }
}
