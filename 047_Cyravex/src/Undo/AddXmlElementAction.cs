/*
 * Appends one new child element, built by XElementHelper from a name and property pairs, under the
 * single element an XPath location selects in the patch's XML tree.
 */
namespace Cyravex.Undo
{
  using System;
  using System.Collections.Generic;
  using System.Xml.Linq;
  using System.Xml.XPath;

  using Cyravex.Graph;

	public class AddXmlElementAction : IPatchAddAction<XElement, string, Tuple<string, IEnumerable<KeyValuePair<string, object>>>>
  {
    public XElement Execute(AbstractPatch<XElement> patch, string location, Tuple<string, IEnumerable<KeyValuePair<string, object>>> nameAndPropertiesTuple)
    {
      if (patch == null)
        throw new ArgumentNullException("patch");

      if (string.IsNullOrEmpty(location))
        throw new ArgumentNullException("location");

      // The location must contain at least one '@', so "//node[@id='3']" passes and "//node"
      // throws; the split parts are not used further.
      var locationParts = location.Split('@');

      if (2 > locationParts.Length)
        throw new ArgumentOutOfRangeException("location");
			
			// Only the first matching element receives the child, and no match throws instead of
			// leaving the tree silently unchanged.
			var nodeToAddAttribute = patch.Value.XPathSelectElement(location);
			if (nodeToAddAttribute == null)
		 	 throw new ArgumentOutOfRangeException("location");

			var newElement = XElementHelper.CreateXElement(nameAndPropertiesTuple.Item1, nameAndPropertiesTuple.Item2);
		  
			nodeToAddAttribute.Add(newElement);
			
			return patch.Value;
		}
	}
}
