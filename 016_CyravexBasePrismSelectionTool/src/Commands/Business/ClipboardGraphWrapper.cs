// ClipboardGraphWrapper: a copied sub graph on the clipboard, as graph XML with the library version and source it
// came from (missing from the first commit; written from the copy and paste commands).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class ClipboardGraphWrapper : IBinarySerializable
{
    public ClipboardGraphWrapper(IGraph graph, IEnumerable<object> states = null)
    {
        GraphXml = GraphXmlSerializer.Serialize(graph).ToString(SaveOptions.DisableFormatting);
        States = states?.ToList();
    }

    /// <summary>Reads a wrapper back in the order <see cref="Serialize"/> writes it.</summary>
    public ClipboardGraphWrapper(IDeserializationContext context)
    {
        GraphXml = context.ReadString();
        Version = ReadOptional(context);
        SourceRootId = ReadOptional(context);
        SourceContextId = ReadOptional(context);
    }

    public string GraphXml { get; }

    /// <summary>States of the copied objects (cut or copy); they stay in this process and are not serialized.</summary>
    public IReadOnlyList<object> States { get; }

    /// <summary>The lowest library version of the copied devices (library copies only).</summary>
    public string Version { get; set; }

    public string SourceRootId { get; set; }

    /// <summary>"Library" for a copy from the library, else null.</summary>
    public string SourceContextId { get; set; }

    /// <summary>The root nodes of the copied graph (read once from the XML).</summary>
    public IEnumerable<INode> RootNodes => (_rootNodes ??= DeserializeGraph().RootNodes.ToList());

    private List<INode> _rootNodes;

    public IGraph DeserializeGraph()
    {
        return GraphXmlSerializer.Deserialize(XElement.Parse(GraphXml), new SolutionGraphFactory());
    }

    public void Serialize(ISerializationContext context)
    {
        context.Write(GraphXml);
        WriteOptional(context, Version);
        WriteOptional(context, SourceRootId);
        WriteOptional(context, SourceContextId);
    }

    private static void WriteOptional(ISerializationContext context, string value)
    {
        context.Write(value != null);
        if (value != null) context.Write(value);
    }

    private static string ReadOptional(IDeserializationContext context)
    {
        return context.ReadBool() ? context.ReadString() : null;
    }
}
