/*
 * Wraps XML elements in freshly built chains of nested wrapper elements. Execute finds every
 * element named location, including the patch root itself, and builds a separate wrapper chain
 * from the slash-separated value for each match. Each match is then moved into its innermost
 * wrapper, and the outermost wrapper is attached where the match used to be.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Cyravex.Undo;

namespace Cyravex.SelectionTool.Platform.Version;

public class SurroundElementAction : IPatchAction<XElement, string, string> {
    /// <summary>
    /// Splitting A/B/C yields A containing B containing C, returned as (A, C). A value without
    /// slashes gives one element that is both root and innermost.
    /// </summary>
    private Tuple<XElement, XElement> CreateXElements(string value) {
        var paths = value.Split('/');

        XElement root = null;
        XElement parent = null;

        foreach (var path in paths) {
            var e = new XElement(path);

            if (null == root)
                root = e;

            if (null == parent)
                parent = e;
            else {
                parent.Add(e);
                parent = e;
            }
        }

        return new Tuple<XElement, XElement>(root, parent);
    }

    public IEnumerable<XElement> GetElements(XElement element, string location) {
        if (location == element.Name.LocalName)
            yield return element;

        var elements = element.Descendants(location);

        foreach (var e in elements)
            yield return e;
    }

    public XElement Execute(AbstractPatch<XElement> patch, string location, string value) {
        if (string.IsNullOrEmpty(location))
            throw new ArgumentNullException("location");

        if (string.IsNullOrEmpty(value))
            throw new ArgumentNullException("value");

        var elements = GetElements(patch.Value, location);
        var list = new List<Tuple<XElement, XElement, XElement>>();

        // All matches are collected before any is moved, because moving elements during the lazy
        // Descendants query would change the tree it is walking.
        foreach (var element in elements) {
            var surrounding = CreateXElements(value);
            list.Add(new Tuple<XElement, XElement, XElement>(surrounding.Item1, surrounding.Item2, element));
        }

        foreach (var tuple in list) {
            var root           = tuple.Item1;
            var innermost      = tuple.Item2;
            var original       = tuple.Item3;
            var originalParent = original.Parent;

            // The original is removed from its parent and then moved into the wrapper.
            if (null != original.Parent)
                original.Remove();

            innermost.Add(original);

            // The wrapper becomes the old parent's last child. A match with no parent, such as the
            // root, makes the wrapper the new patch value.
            if (null != originalParent)
                originalParent.Add(root);
            else
                patch.Value = root;
        }

        return patch.Value;
    }
}
