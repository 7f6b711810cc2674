/*
 * Compares two attribute sequences as unordered collections of name and value pairs. Both are
 * copied to lists and their counts must match. Each attribute of the first must then have a
 * counterpart in the second with an equal name and an equal value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Xml.Linq
{
    public static class XAttributeHelper
    {
        public static bool AreEqual(IEnumerable<XAttribute> attributes1, IEnumerable<XAttribute> attributes2)
        {
            var attributeList1 = attributes1.ToList();
            var attributeList2 = attributes2.ToList();

            if (attributeList1.Count != attributeList2.Count)
            {
                return false;
            }

            foreach (var attribute in attributeList1)
            {
                // Find all attributes with the same name but different value
                if (
                    attributeList2.All(
                        a => a.Name != attribute.Name || a.Value != attribute.Value))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
