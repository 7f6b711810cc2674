/*
 * Adds an attribute with the same name and value to every element an XPath location selects in the
 * patch's XML tree. It reports each element paired with the attribute object it received, so a
 * remove action can later take off exactly those.
 */
namespace Cyravex.Undo
{
  using System;
  using System.Collections.Generic;
  using System.Xml.Linq;
  using System.Xml.XPath;

	public class AddXmlAttributeAction : IPatchAddAction<XElement, string, string, IEnumerable<Tuple<XElement, XAttribute>>>
  {
    public XElement Execute(AbstractPatch<XElement> patch, string location, string attribute, out IEnumerable<Tuple<XElement, XAttribute>> added)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

      if (string.IsNullOrEmpty(location))
        throw new ArgumentNullException("location");
			
      if (string.IsNullOrEmpty(attribute))
        throw new ArgumentNullException("attribute");

      // The attribute string is either name or name=value, so "id=5" gives name "id" and value
      // "5", while "id" alone gives an empty value; text after a second '=' is dropped.
      string[] attributStrings = attribute.Split('=');

      //get attribute name
      string attributeName = attributStrings[0];

      // get optional attribute value
      string attributeValue = attributStrings.Length > 1 ? attributStrings[1] : string.Empty;
			
			var nodesToAddAttribute = patch.Value.XPathSelectElements(location);
			var newAttributes = new List<Tuple<XElement, XAttribute>>();
			foreach (var nodeToAddAttribute in nodesToAddAttribute)
	  	{
		  	// A fresh attribute is built for each element, so each recorded tuple holds the very
		  	// object attached to that element; with no match, added is empty and the tree is
		  	// unchanged.
		  	var newAttribute = new XAttribute(attributeName, attributeValue);
		  	
				nodeToAddAttribute.Add(newAttribute);
		  
				newAttributes.Add(new Tuple<XElement, XAttribute>(nodeToAddAttribute, newAttribute));
			}
			added = newAttributes;
			
			return patch.Value;
		}
	}
}
