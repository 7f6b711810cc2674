/*
 * Removes a named attribute from every element an XPath selects in the patch's XML tree and
 * reports the removed attribute's value.
 */
namespace Cyravex.Undo
{
	using System;
	using System.Xml.Linq;
	using System.Xml.XPath;

	public class RemoveXmlAttributeAction: IPatchRemoveAction<XElement, string, string, string>
  {
    public XElement Execute(AbstractPatch<XElement> patch, string location, string attribute, out string attributeValue)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

      if (string.IsNullOrEmpty(location))
        throw new ArgumentNullException("location");
      
			if (string.IsNullOrEmpty(attribute))
        throw new ArgumentNullException("attribute");

			// Only the part before '=' is used, so "id=5" and "id" both remove the attribute named
			// id whatever its value.
			var attributStrings = attribute.Split('=');
			
			var attributeName = attributStrings[0];

			attributeValue = null;
			
			var nodesToAddAttribute = patch.Value.XPathSelectElements(location);
			foreach (var nodeToAddAttribute in nodesToAddAttribute)
			{
    	  // Every selected element must have the attribute; the first one that lacks it throws,
    	  // and removals already made stay done.
    	  var attributeToRemove = nodeToAddAttribute.Attribute(attributeName);
    	  if (attributeToRemove == null)
 					throw new ArgumentOutOfRangeException("No attribute match for " + attributeName);
					
				// With several matches, the reported value is that of the last element visited;
				// with no match, it stays null.
				attributeValue = attributeToRemove.Value;
    	  attributeToRemove.Remove();
			}
			
			return patch.Value;
		}
	}
}
