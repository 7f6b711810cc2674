/*
 * Names the elements, attributes and values of the patch description XML, and queries it. Patch
 * groups are the direct children of the root, and each one must carry a Version attribute. Groups
 * can be selected by comparing that attribute with a file version.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Reflection;
using System;
using Cyravex.Xml;

namespace Cyravex.SelectionTool.Platform.Version
{
    public class PatchDescriptionXmlHelper
    {
        public struct Xml
        {
            public struct Attributes
            {
                public const string Action = "Action";
                public const string ParentType = "ParentType";
                public const string Version = "Version";
            }

            public struct Elements
            {
                public const string Attribute = "Attribute";
                public const string CopyElementChildPatch = "CopyElementChildPatch";
                public const string Current = "Current";
                public const string EdgeAttributes = "EdgeAttributes";
                public const string Element = "Element";
                public const string InsertElementFromPropertyPatch = "InsertElementFromPropertyPatch";
                public const string InsertXmlPropertiesPatch = "InsertXmlPropertiesPatch";
                public const string New = "New";
                public const string NodeAttributes = "NodeAttributes";
                public const string Patches = "Patches";
                public const string PatchGroup = "PatchGroup";
                public const string PropertyKeyPatch = "PropertyKeyPatch";
                public const string PropertyValuePatch = "PropertyValuePatch";
                public const string RemoveAttributePatch = "RemoveAttributePatch";
                public const string AttributeValuePatch = "AttributeValuePatch";
                public const string SourceLocation = "SourceLocation";
                public const string SourceProperty = "SourceProperty";
                public const string SurroundElementPatch = "SurroundElementPatch";
                public const string SurroundingElements = "SurroundingElements";
                public const string TargetIdentifierSelector = "TargetIdentifierSelector";
                public const string TargetLocation = "TargetLocation";
                public const string TargetName = "TargetName";
                public const string TargetProperty = "TargetProperty";
            }

            public struct Values
            {
                public const string Remove = "Remove";
                public const string Replace = "Replace";
                public const string Version = "Version";
            }
        }

        /// <summary>
        /// Every direct child of the root counts as a patch group; the element name is not checked.
        /// </summary>
        public static IEnumerable<XElement> GetPatchGroupElements(XElement patchDescriptionRootElement)
        {
            return patchDescriptionRootElement.Elements();
        }

        /// <summary>
        /// Keeps only groups for which CompareVersions against the given version returns exactly 1,
        /// so a group with the file's own version is excluded. Example: for file version "9.0" and
        /// groups "9.0", "10.0" and "9.5", the result is 9.5 followed by 10.0. A group without
        /// Version throws during this filter.
        /// </summary>
        public static IEnumerable<XElement> GetPatchGroupElementsFromVersion(XElement patchDescriptionRootElement, string version)
        {
            var result = new List<XElement>();
            foreach (var patchGroupElement in GetPatchGroupElements(patchDescriptionRootElement))
            {
                if (AssemblyHelper.CompareVersions(GetPatchGroupVersionValue(patchGroupElement), version) == 1)
                {
                    result.Add(patchGroupElement);
                }
            }
            // The sort compares version strings as versions, so "9.0" comes before "10.0".
            return result.OrderBy(GetPatchGroupVersionValue, Comparer<string>.Create((a, b) => AssemblyHelper.CompareVersions(a, b)));
        }

        /// <summary>
        /// Used by both the filter and the sort. A missing Version attribute throws
        /// FileConversionConverterException.
        /// </summary>
        public static string GetPatchGroupVersionValue(XElement patchGroupElement)
        {
            var versionAttribute = XmlHelper.GetAttributeFromElement(patchGroupElement, Xml.Attributes.Version);
            if (versionAttribute == null)
            {
                throw new FileConversionConverterException("PatchGroup without version");
            }
            return versionAttribute.Value;
        }

        /// <summary>
        /// Rejects null and any element not named PatchGroup. It returns PropertyKeyPatch elements
        /// at any depth below the group, not only those directly under Patches, and matches the
        /// name without a namespace.
        /// </summary>
        public static IEnumerable<XElement> GetPropertyKeyPatchElements(XElement patchGroupElement)
        {
            if (null == patchGroupElement)
            {
                throw new ArgumentNullException(nameof(patchGroupElement));
            }
            if (Xml.Elements.PatchGroup != patchGroupElement.Name.LocalName)
            {
                throw new FileConversionConverterException("patchGroupElement is not a PatchGroup");
            }
            return patchGroupElement.Descendants(Xml.Elements.PropertyKeyPatch);
        }
    }
}
