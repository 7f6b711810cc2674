/*
 * Checks that an IXNode cloned through serialization still raises ObjectChanged. Renaming an
 * existing edge and adding a new edge on the copy must give exactly two events.
 */
using Cyravex.ComponentModel;
using Cyravex.Runtime.Serialization;
using Cyravex.XGraph;
using Xunit;

namespace Cyravex.Tests;

public class XNodeTests
{
    [Fact]
    public void Deserialized_node_reports_edge_changes()
    {
        var factory = new XGraphFactory();
        IXNode node = factory.CreateNode(), other = factory.CreateNode();
        node.AddEdge(factory.CreateEdge(node, other));
        var copy = SerializationHelper.DeepClone<IXNode>(node);
        var changes = new List<ObjectChangedEventArgs>();
        // The handler is attached to the copy only, so each event counted must come from the
        // copy's own wiring.
        copy.ObjectChanged += (_, e) => changes.Add(e);

        copy.Edges.Single().Name = "renamed";
        copy.AddEdge(factory.CreateEdge(copy, other));

        Assert.Equal(2, changes.Count);
    }
}
