// Missing from the first commit: the saved solution graph inside the private part; its text is what IndustryConfigurationDeserializer and 265 (SolutionGraphBinaryToXml) read: the binary graph, gzipped, in base64.
using System;
using System.Text;
using System.Xml.Linq;
using Cyravex.IO;
using Cyravex.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

public class SaveDataElement : BaseIndustryConfigurationElement
{
    private readonly byte[] _data;

    /// <summary>
    /// Keeps the binary serialization (<see cref="SerializationHelper" />) of the given graph.
    /// </summary>
    public SaveDataElement(object graph)
    {
        ArgumentNullException.ThrowIfNull(graph);
        _data = SerializationHelper.Serialize(graph);
    }

    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        return CreateXElement(Xml.Elements.SaveData, includeNamespaceAttribute, Convert.ToBase64String(GZipHelper.Compress(_data)));
    }

    /// <summary>
    /// The binary data that a saveData element holds.
    /// </summary>
    public static byte[] ToData(XElement element)
    {
        ArgumentNullException.ThrowIfNull(element);
        return GZipHelper.Decompress(Convert.FromBase64String(element.Value.Trim()));
    }

    public struct Xml
    {
        public struct Elements
        {
            public const string SaveData = "saveData";
        }
    }
}
