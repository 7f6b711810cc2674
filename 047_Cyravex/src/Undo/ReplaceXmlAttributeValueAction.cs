/*
 * Changes an attribute from oldValue to newValue on every selected element that carries it, and
 * leaves attributes holding other values untouched. All four arguments must be non-null and
 * non-empty.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Cyravex.Undo
{
  public class ReplaceXmlAttributeValueAction : IPatchReplaceAction<XElement, string, string>
  {
    public XElement Execute(AbstractPatch<XElement> patch, string location, string oldValue, string newValue)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");
      if (string.IsNullOrEmpty(location))
        throw new ArgumentNullException("location");
      if (string.IsNullOrEmpty(oldValue))
        throw new ArgumentNullException("oldValue");
      if (string.IsNullOrEmpty(newValue))
        throw new ArgumentNullException("newValue");

      var xpath = string.Format("//*[@{0}]", location);

      foreach (var element in patch.Value.XPathSelectElements(xpath))
      {
        var attr = element.Attribute(location);
        if (attr != null && attr.Value == oldValue)
          attr.Value = newValue;
      }
      return patch.Value;
    }
  }
}
