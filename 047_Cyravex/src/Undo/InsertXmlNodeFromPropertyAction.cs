// Written for this build: the action of 077's InsertElementFromPropertyPatch (file version conversion): turns a property
// of graph XML elements into a node of its own, joined to its element by an edge.
namespace Cyravex.Undo
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml.Linq;
  using System.Xml.XPath;

  using Cyravex.Graph;

  /// <summary>
  /// For each element at the source location (XPath) that has the source property, a node element named targetName is
  /// added under the target location (XPath), holding a new "Id", the source property and the node attributes; an edge
  /// element ("e") from the source element's "Id" to the new node, with the edge attributes, is added to the document's
  /// "edges" element. Each added element is reported as <see cref="ActionType.Add"/>, which the rollback removes.
  /// </summary>
  public class InsertXmlNodeFromPropertyAction : IPatchInsertXElementFromPropertyAction<string, string>
  {
    private const string IdKey = "Id";
    private const string SourceKey = "Source";
    private const string TargetKey = "Target";

    public XElement Execute(AbstractPatch<XElement> patch, string sourceLocation, string sourceProperty, string targetLocation, string targetName,
      IEnumerable<KeyValuePair<string, object>> attributes, IEnumerable<KeyValuePair<string, object>> additionalAttributes,
      out IEnumerable<Tuple<ActionType, XElement, string>> changedElements)
    {
      if (patch == null)
        throw new ArgumentNullException(nameof(patch));
      if (string.IsNullOrEmpty(sourceLocation))
        throw new ArgumentNullException(nameof(sourceLocation));
      if (string.IsNullOrEmpty(sourceProperty))
        throw new ArgumentNullException(nameof(sourceProperty));
      if (string.IsNullOrEmpty(targetLocation))
        throw new ArgumentNullException(nameof(targetLocation));
      if (string.IsNullOrEmpty(targetName))
        throw new ArgumentNullException(nameof(targetName));

      var targetParentElement = patch.Value.XPathSelectElement(targetLocation);
      if (targetParentElement == null)
        throw new ArgumentOutOfRangeException(nameof(targetLocation));

      var root = patch.Value.AncestorsAndSelf().Last();
      var edgesElement = root.DescendantsAndSelf(GraphXmlSerializerBase.Xml.Elements.Edges).FirstOrDefault();
      if (edgesElement == null)
      {
        edgesElement = new XElement(GraphXmlSerializerBase.Xml.Elements.Edges);
        root.Add(edgesElement);
      }

      var nodeAttributes = (attributes ?? Enumerable.Empty<KeyValuePair<string, object>>()).ToList();
      var edgeAttributes = (additionalAttributes ?? Enumerable.Empty<KeyValuePair<string, object>>()).ToList();
      var changes = new List<Tuple<ActionType, XElement, string>>();

      // The matches are materialised first because the loop below edits the document.
      foreach (var sourceElement in patch.Value.XPathSelectElements(sourceLocation).ToList())
      {
        var value = sourceElement.GetPropertyValue(sourceProperty);
        var sourceId = sourceElement.GetPropertyValue(IdKey);
        if (value == null || sourceId == null)
          continue;

        var nodeId = Guid.NewGuid().ToString();
        var node = XElementHelper.CreateXElement(targetName,
          new[] { new KeyValuePair<string, object>(IdKey, nodeId), new KeyValuePair<string, object>(sourceProperty, value) }.Concat(nodeAttributes));
        targetParentElement.Add(node);
        changes.Add(Tuple.Create(ActionType.Add, node, (string)null));

        var edge = XElementHelper.CreateXElement(GraphXmlSerializerBase.Xml.Elements.Edge.ShortElementName,
          new[] { new KeyValuePair<string, object>(SourceKey, sourceId), new KeyValuePair<string, object>(TargetKey, nodeId) }.Concat(edgeAttributes));
        edgesElement.Add(edge);
        changes.Add(Tuple.Create(ActionType.Add, edge, (string)null));
      }

      changedElements = changes;
      return patch.Value;
    }
  }
}
