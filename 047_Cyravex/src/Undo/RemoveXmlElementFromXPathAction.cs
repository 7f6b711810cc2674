/*
 * Detaches every element that the XPath in location selects from the patch's XML tree. It reports
 * them through removed and returns the same root element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Cyravex.Undo
{
  public class RemoveXmlElementFromXPathAction : IPatchRemoveAction<XElement, string, string, IEnumerable<XElement>>
  {
    public XElement Execute(AbstractPatch<XElement> patch, string location, string attributeValue, out IEnumerable<XElement> removed)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");
      if (string.IsNullOrEmpty(location))
        throw new ArgumentNullException("location");

      // ToList collects all matches first, so detaching elements in the loop doesn't disturb the
      // XPath enumeration.
      var elements = patch.Value.XPathSelectElements(location).ToList();
      var removedElements = new List<XElement>();
      foreach (var element in elements)
      {
        element.Remove();
        removedElements.Add(element);
      }
      removed = removedElements;
      return patch.Value;
    }
  }
}
