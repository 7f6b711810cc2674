// Missing from the first commit: the .tia project file, written from its callers (031's ITiaFileSerializer, 016's LibraryService, 077's customer support) and the version patches that read it (Version/).
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Graph;
using Cyravex.Structures;
using TiaXml = Cyravex.Business.SelectionTool.Serialization.Xml;

namespace Cyravex.SelectionTool.Platform.File;

/// <summary>
/// A .tia file is the graph XML of the solution (<see cref="GraphXmlSerializer" />) whose root carries the
/// attributes Type="Solution" and Version, followed by the structured contexts of the plug-ins
/// (<see cref="StructuredContextXmlSerializer" />). The version patches (FileVersionConverter) read the same layout.
/// </summary>
public class TiaFileSerializer : ITiaFileSerializer
{
    public TiaFileSerializer(ISolutionGraph graph, StructuredContextContainer contextContainer, string version)
    {
        SolutionGraph = graph;
        StructuredContextContainer = contextContainer;
        Version = version;
    }

    public ISolutionGraph SolutionGraph { get; private set; }

    public StructuredContextContainer StructuredContextContainer { get; private set; }

    public string Version { get; set; }

    public void Deserialize(string file)
    {
        Deserialize(XElement.Load(file));
    }

    public void Deserialize(XElement rootElement)
    {
        ArgumentNullException.ThrowIfNull(rootElement);

        var type = rootElement.Attribute(TiaXml.Attributes.Type)?.Value;
        if (type != null && type != TiaXml.Values.Solution)
        {
            throw new TiaFileSerializerException($"The file holds a '{type}', not a solution.");
        }

        try
        {
            Version = rootElement.Attribute(TiaXml.Attributes.Version)?.Value;
            SolutionGraph = (ISolutionGraph)GraphXmlSerializer.Deserialize(rootElement, new SolutionGraphFactory());

            var contexts = rootElement.Element(StructuredContextXmlSerializer.Xml.Elements.Contexts);
            StructuredContextContainer = contexts == null
                ? new StructuredContextContainer()
                : StructuredContextXmlSerializer.Deserialize(contexts, new StructuredContextFactory());
        }
        catch (Exception e) when (e is not TiaFileSerializerException)
        {
            throw new TiaFileSerializerException(e.Message, e);
        }
    }

    public void Serialize(string target)
    {
        Serialize().Save(target);
    }

    public void Serialize(Stream target)
    {
        Serialize().Save(target);
    }

    public XElement Serialize()
    {
        if (SolutionGraph == null)
        {
            throw new TiaFileSerializerException("There is no solution graph to serialize.");
        }

        var root = GraphXmlSerializer.Serialize(SolutionGraph);
        root.SetAttributeValue(TiaXml.Attributes.Type, TiaXml.Values.Solution);
        root.SetAttributeValue(TiaXml.Attributes.Version, Version);

        if (StructuredContextContainer != null)
        {
            root.Add(StructuredContextXmlSerializer.Serialize(StructuredContextContainer));
        }

        return root;
    }
}

/// <summary>
/// Makes the .tia serializers; a new file gets the version of the running program.
/// </summary>
public class TiaFileSerializerFactory : ITiaFileSerializerFactory
{
    private static readonly string ProgramVersion =
        (Assembly.GetEntryAssembly() ?? typeof(TiaFileSerializerFactory).Assembly).GetName().Version?.ToString();

    public ITiaFileSerializer Construct()
    {
        return new TiaFileSerializer(null, null, ProgramVersion);
    }

    public ITiaFileSerializer Construct(ISolutionGraph graph, StructuredContextContainer contextContainer = null)
    {
        return new TiaFileSerializer(graph, contextContainer, ProgramVersion);
    }
}
