/*
 * Extension methods for XElement: a recursive structural comparison that relies on
 * XAttributeHelper for attributes, and small lookups that return a fallback instead of throwing
 * when an attribute or child is absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Xml.Linq;

namespace Cyravex.Xml
{
    public static class XElementExtension
    {
        public static bool IsEqual(this XElement elem1, XElement elem2)
        {
            if (elem1.Name != elem2.Name)
            {
                return false;
            }

            if (!XAttributeHelper.AreEqual(elem1.Attributes(), elem2.Attributes()))
            {
                return false;
            }

            foreach (var elem1Child in elem1.Elements())
            {
                // Each child of elem1 needs some equal child with the same name in elem2, found by
                // recursion. Text values, and children present only in elem2, are not compared.
                if (!elem2.Elements(elem1Child.Name).Any(elem2Child => elem1Child.IsEqual(elem2Child)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns defaultValue, which is null unless given, when the attribute is absent. A
        /// present attribute with an empty value returns the empty string.
        /// </summary>
        public static string GetAttributeValue(this XElement element,string attributeName, string defaultValue=null)
        {
            var attribute = element.Attribute(attributeName);
            if (attribute != null) return attribute.Value;

            return defaultValue;
        }

        public static string GetChildElementValue(this XElement parent, string childElementName)
        {
            // Only the first child with that name is used, and its Value joins all of its
            // descendant text. A null result means there is no such child.
            var childElement = parent.Elements(childElementName).FirstOrDefault();
            if (childElement != null)
                return childElement.Value;

            return null;
        }

        public static IEnumerable<XAttribute> GetAttributesWithNamespaceDeclaration(this XElement element)
        {
            return element.Attributes().Where(a => a.IsNamespaceDeclaration);
        }

        /// <summary>
        /// When attributeValue is null, only presence is checked. Otherwise the value must match
        /// exactly, case included.
        /// </summary>
        public static bool HasAttribute(this XElement element, string attributeName, string attributeValue =null)
        {
            var attribute = element.Attribute(attributeName);
            if (attribute == null)
            {
                return false;
            }

            return attributeValue == null || attribute.Value == attributeValue;
        }

        /// <summary>
        /// Only an existing attribute is updated; when it is absent, nothing is added.
        /// </summary>
        public static void SetAttributeValue(this XElement element, string attributeName, string value)
        {
            var attribute = element.Attribute(attributeName);
            if (attribute != null) attribute.Value = value;
        }
    }
}
