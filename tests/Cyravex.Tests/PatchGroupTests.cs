/*
 * Checks undo ordering and a no-op undo. CompositePatchGroup runs its groups in insertion order
 * and inverts them newest first. A CopyXElementChildPatch whose source selector matches nothing
 * must leave the XML unchanged after Action and InverseAction. LoggingGroup writes each call into
 * a list shared between groups, so the order across groups can be asserted.
 */
using System.Xml.Linq;
using Cyravex.Graph;
using Cyravex.Undo;
using Xunit;

namespace Cyravex.Tests;

public class PatchGroupTests
{
    private sealed class LoggingGroup : IPatchGroup
    {
        private readonly string _name;
        private readonly List<string> _log;

        public LoggingGroup(string name, List<string> log)
        {
            _name = name;
            _log = log;
        }

        public void CallPatchActions() => _log.Add("do " + _name);

        public void CallPatchInverseActions() => _log.Add("undo " + _name);

        public void Dispose() { }
    }

    [Fact]
    public void Composite_undoes_its_groups_newest_first()
    {
        var log = new List<string>();
        var composite = new CompositePatchGroup();
        composite.PatchGroups.Add(new LoggingGroup("first", log));
        composite.PatchGroups.Add(new LoggingGroup("second", log));

        composite.CallPatchActions();
        composite.CallPatchInverseActions();

        // Undo runs in reverse: "second" was added last, so it is undone first.
        Assert.Equal(new[] { "do first", "do second", "undo second", "undo first" }, log);
    }

    [Fact]
    public void Undo_of_a_copy_patch_that_matched_nothing_leaves_the_xml_unchanged()
    {
        // The only node has Type New, so the selector for Type Old in the patch below finds
        // nothing to copy.
        var document = new XElement("graph", new XElement("nodes",
            new XElement("node", new XAttribute("Type", "New"), new XElement("properties", XElementHelper.CreateProperty("Id", "b")))));
        // The XElement copy constructor makes a deep copy, which stays untouched for the final
        // comparison.
        var original = new XElement(document);
        // The root patch holds only the document; the real patch below is built on top of it.
        var root = new CopyXElementChildPatch<string, string>(document);
        var patch = new CopyXElementChildPatch<string, string>(root, "//node[@Type='Old']", "Color", e => e.GetPropertyValue("Ref"), "//nodes", "Color",
                                                              (e, value) => e.GetPropertyValue("Id") == value, new CopyXElementChildAction(), new ChangeOrRemoveXmlElementAction());

        patch.Action();
        patch.InverseAction();

        // DeepEquals compares the whole tree, so any leftover element added or removed by the
        // patch would fail here.
        Assert.True(XNode.DeepEquals(original, document));
    }
}
