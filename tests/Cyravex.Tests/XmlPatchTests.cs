/*
 * Checks that CopyXElementChildPatch copies the Color property from each Old node to the node
 * whose Id equals its Ref, and that InverseAction restores the document exactly. The Node helper
 * builds a node element with a Type attribute and a properties child made of key/value entries.
 */
using System.Xml.Linq;
using Cyravex.Graph;
using Cyravex.Undo;
using Xunit;

namespace Cyravex.Tests;

public class XmlPatchTests
{
    private static XElement Node(string type, params (string Key, string Value)[] properties)
        => new("node", new XAttribute("Type", type), new XElement("properties", properties.Select(p => XElementHelper.CreateProperty(p.Key, p.Value))));

    [Fact]
    public void Copy_child_patch_copies_a_property_to_the_referenced_node_and_undo_restores_the_xml()
    {
        var document = new XElement("graph", new XElement("nodes",
            Node("Old", ("Id", "a"), ("Ref", "b"), ("Color", "red")),
            Node("New", ("Id", "b"))));
        // A deep copy, kept for comparison after the undo.
        var original = new XElement(document);

        // Joined as the file version converter (077 PatchFactory) joins it.
        var root = new CopyXElementChildPatch<string, string>(document);
        // The arguments are: the source selector, the child to copy, the key read from the source
        // (Ref), the container of the targets, the target child, the match (Id equals that key),
        // and the forward and inverse actions. Traced: the Old node has Ref "b", the New node has
        // Id "b", so the New node receives Color "red".
        var patch = new CopyXElementChildPatch<string, string>(root, "//node[@Type='Old']", "Color", e => e.GetPropertyValue("Ref"), "//nodes", "Color",
                                                              (e, value) => e.GetPropertyValue("Id") == value, new CopyXElementChildAction(), new ChangeOrRemoveXmlElementAction());

        patch.Action();
        var target = document.Descendants("node").Single(e => e.GetPropertyValue("Id") == "b");
        Assert.Equal("red", target.GetPropertyValue("Color"));

        patch.InverseAction();
        Assert.True(XNode.DeepEquals(original, document));
    }
}
