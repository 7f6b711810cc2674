/*
 * Copies a property value from each source element an XPath selects onto matching children of a
 * target parent. The property is created where it is absent and overwritten where it exists, and
 * the method returns the tree together with a tuple describing the last such write, which the
 * inverse action uses to undo it.
 */
namespace Cyravex.Undo
{
	using System;
  using System.Linq;
  using System.Xml;
  using System.Xml.Linq;
  using System.Xml.XPath;

  using Cyravex.Graph;

  public class CopyXElementChildAction: IPatchCopyXElementChildAction<string, string>
  {
    public XElement Execute(AbstractPatch<XElement> patch, string sourceLocation, string sourceChildElement, Func<XElement, string> targetIdentifierInSource, string targetLocation, string targetChildElement, Func<XElement, string, bool> targetIdPredicate, out Tuple<ActionType, XElement, string> targetElementTuple)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

	    if (string.IsNullOrEmpty(sourceLocation))
        throw new ArgumentNullException("sourceLocation");

      if (string.IsNullOrEmpty(sourceChildElement))
        throw new ArgumentNullException("sourceChildElement");

      if (string.IsNullOrEmpty(targetLocation))
        throw new ArgumentNullException("targetLocation");
			
			// The source list is materialised up front, so the loop works over a fixed list while
			// properties are added to the same tree.
			var sourceElements = patch.Value.XPathSelectElements(sourceLocation).ToList();
			
			var targetParentElement = patch.Value.XPathSelectElement(targetLocation);
			if (targetParentElement == null)
			  throw new ArgumentOutOfRangeException("targetLocation");

      // The tuple stays null when nothing is written; when several targets are written, each write
      // replaces it, so only the last one is reported.
      targetElementTuple = null;

		  foreach (var sourceElement in sourceElements)
      {
        // Sources without the named property, or whose identifier selector yields null, are
        // skipped.
        var value = XElementHelper.GetPropertyValue(sourceElement, sourceChildElement);
        if (value == null)
          continue;

        var targetId = targetIdentifierInSource(sourceElement);
        if (targetId == null)
          continue;

        // Every direct child of the target parent that the predicate accepts for this identifier
        // is updated, so one source may write several targets.
        foreach (var targetElement in targetParentElement.Elements().Where(e => targetIdPredicate(e, targetId)))
        {
          // A matched target without a properties element throws XmlException part way through,
          // and writes already made stay in place.
          var properties = targetElement.Element("properties");
          if (properties == null)
            throw new XmlException("missing properties element");

          var targetChildXElement = XElementHelper.GetProperty(targetElement, targetChildElement);
          if (targetChildXElement == null)
          {
            // When the property is missing it is created and recorded as an Add with a null old
            // value.
            var createdTargetElement = XElementHelper.CreateProperty(targetChildElement, value);
            properties.Add(createdTargetElement);

            targetElementTuple = new Tuple<ActionType, XElement, string>(ActionType.Add, createdTargetElement, null);
            continue;
          }

          // When the property exists, its old text is kept in a Change record so it can be
          // restored.
          var oldTargetValue = targetChildXElement.Value;
          targetChildXElement.Value = value;

          targetElementTuple = new Tuple<ActionType, XElement, string>(ActionType.Change, targetChildXElement, oldTargetValue);
        }
      }

	    return patch.Value;
		}
  }
}
