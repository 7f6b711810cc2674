/*
 * Removes an attribute from the elements an XPath selects, optionally only where its value
 * matches. It reports each element with its detached attribute so they can be put back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Cyravex.Undo
{
  public class RemoveXmlAttributeAction : IPatchRemoveAction<XElement, string, string, IEnumerable<Tuple<XElement,XAttribute>>>
  {
    public XElement Execute(AbstractPatch<XElement> patch, string location, string attribute, out IEnumerable<Tuple<XElement, XAttribute>> removed)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");
      if (string.IsNullOrEmpty(location))
        throw new ArgumentNullException("location");
      if (string.IsNullOrEmpty(attribute))
        throw new ArgumentNullException("attribute");

      var parts = attribute.Split(new[] { '=' });
      var name = parts[0];
      // "id" or "id=" matches any value, while "id=5" matches only elements whose id is exactly
      // "5".
      var value = 1 < parts.Length ? parts[1] : string.Empty;

      var removedAttributes = new List<Tuple<XElement, XAttribute>>();
      foreach (var element in patch.Value.XPathSelectElements(location))
      {
        var attr = element.Attribute(name);
        // Elements that lack the attribute or hold another value are skipped instead of raising an
        // error.
        if (attr != null && (string.IsNullOrEmpty(value) || value == attr.Value))
        {
          attr.Remove();
          // The attribute object is recorded after removal and still holds its name and value for
          // re-adding it to that element.
          removedAttributes.Add(new Tuple<XElement, XAttribute>(element, attr));
        }
      }

      removed = removedAttributes;
      return patch.Value;
    }
  }
}
