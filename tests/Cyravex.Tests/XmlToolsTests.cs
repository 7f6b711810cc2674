/*
 * Covers several XML helpers: the streaming XmlHelper.RemoveEmptyElements, the chainable
 * NullXElement, writing an edge that has no target, and a StructuredContext round trip through its
 * XML serializer. The RemoveEmptyElements wrapper runs the streaming call on a worker task with a
 * time limit, so a call that never returns fails the test instead of hanging it.
 */
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Cyravex.Graph;
using Cyravex.Structures;
using Cyravex.Xml;
using Xunit;

namespace Cyravex.Tests;

public class XmlToolsTests
{
    private static string RemoveEmptyElements(string xml)
    {
        // A bounded buffer turns endless output into a failure instead of filling the memory.
        var output = new StringWriter(new StringBuilder(16, 10_000));
        var run = Task.Run(() =>
        {
            using var reader = XmlReader.Create(new StringReader(xml));
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                // One Read positions the reader on the root element before the helper takes over.
                reader.Read();
                XmlHelper.RemoveEmptyElements(reader, writer);
            }
        });
        // Wait returns false after 5 seconds without completion; it rethrows if the task faulted,
        // for example when the buffer limit is exceeded.
        Assert.True(run.Wait(TimeSpan.FromSeconds(5)), "RemoveEmptyElements did not finish");
        return output.ToString();
    }

    /// <summary>
    /// Cases: an empty &lt;b/&gt; disappears; the whitespace text around a removed element stays,
    /// leaving two newlines; mixed text content with no empty element passes through unchanged.
    /// </summary>
    [Theory]
    [InlineData("<a><b/><c>1</c></a>", "<a><c>1</c></a>")]
    [InlineData("<a><c>1</c>\n<b/>\n<d>2</d></a>", "<a><c>1</c>\n\n<d>2</d></a>")]
    [InlineData("<a>text<b>1</b>tail</a>", "<a>text<b>1</b>tail</a>")]
    public void Streaming_removal_drops_only_the_empty_elements(string xml, string expected)
    {
        Assert.Equal(expected, RemoveEmptyElements(xml));
    }

    [Fact]
    public void Element_calls_on_a_null_element_can_be_chained()
    {
        // Each Element call on the null element yields another null element, so the chain never
        // throws and ends with an empty Value.
        Assert.Equal(string.Empty, new NullXElement().Element("a").Element("b").Element("c").Value);
    }

    [Fact]
    public void Edge_without_target_is_written_without_it()
    {
        var factory = new GraphFactory();
        var graph = factory.CreateGraph();
        var node = factory.CreateNode();
        graph.AddNode(node);
        // Only Source is set on this edge, and Target stays unset.
        var edge = factory.CreateEdge();
        edge.Source = node;
        graph.AddEdge(edge);

        var properties = edge.CreatePropertiesElement();
        var xml = GraphXmlSerializer.Serialize(graph);

        // The properties element holds key/value children; Source must be there with the node's
        // Id, and there must be no Target entry at all.
        Assert.Contains(properties.Elements(), p => (string)p.Element("key") == "Source" && (string)p.Element("value") == node.Id);
        Assert.DoesNotContain(properties.Elements(), p => (string)p.Element("key") == "Target");
        Assert.Contains(node.Id, xml.ToString());
    }

    [Fact]
    public void Category_properties_survive_a_round_trip()
    {
        var factory = new StructuredContextFactory();
        var container = factory.CreateStructuredContextContainer();
        var context = container.AddContext(factory.CreateStructuredContext("Plant"));
        var category = context.AddGroup(factory.CreateGroup("Line")).AddCategory(factory.CreateCategory("Drives"));
        category.AddElement(factory.CreateElement("1", "Motor", "Device"));
        // A property on the category itself, separate from its elements, which the round trip must
        // keep.
        category.AddProperty("Colour", "red");

        // The container is serialized to XML text and read back with the same factory that built
        // it.
        var read = StructuredContextXmlSerializer.Deserialize(StructuredContextXmlSerializer.Serialize(container).ToString(), factory);

        var readCategory = read.Contexts.Single().Groups.Single().Categories.Single();
        Assert.Equal("red", readCategory["Colour"]);
        Assert.Equal("Drives", readCategory.Name);
    }
}
