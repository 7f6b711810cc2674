/*
 * Produces the "business" XML element of an industry configuration. The constructor fills in this
 * tool's configurator name. ToXElement then writes string attributes only when they are non-empty,
 * and falls back to "complete" for configurationStatus. The checkStatus attribute is written on
 * every call. Element, attribute and value names are constants in the nested Xml structs. The
 * element name is namespaced through the base class, but the attribute names are plain.
 */
using Cyravex.Base.SelectionTool.Services;
using System;
using System.Xml.Linq;
using static Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration
{
    [System.Diagnostics.DebuggerDisplay("CheckStatus={CheckStatus}, ConfiguratorName={ConfiguratorName}, ConfiguratorVersion={ConfiguratorVersion}, XmlVersion={XmlVersion}")]
    public class BusinessElement : BaseIndustryConfigurationElement
    {
        public BusinessElement()
        {
            // New instances name this tool as configurator. Set the property to null or empty to
            // leave the attribute out.
            ConfiguratorName = Xml.AttributeValues.ConfiguratorName.TiaSelectionTool;
        }

       
        public CheckStates CheckStatus { get; set; }

        public string ConfiguratorName { get; set; }

        public string ConfiguratorVersion { get; set; }

        public string ConfigurationStatus { get; set; }
        public override XElement ToXElement(bool includeNamespaceAttribute = false)
        {
            // No content is passed here; the attributes are added one at a time below, in a fixed
            // order.
            var businessLevelElement = CreateXElement(Xml.Elements.Business, includeNamespaceAttribute);

            if (!String.IsNullOrEmpty(ConfiguratorName))
            {
                businessLevelElement.Add(new XAttribute(Xml.Attributes.ConfiguratorName, ConfiguratorName));
            }

            if (!String.IsNullOrEmpty(ConfiguratorVersion))
            {
                businessLevelElement.Add(new XAttribute(Xml.Attributes.ConfiguratorVersion, ConfiguratorVersion));
            }
            // A null or empty status never omits the attribute. It is written as "complete"
            // instead.
            if (String.IsNullOrEmpty(ConfigurationStatus))
            {
                businessLevelElement.Add(new XAttribute(Xml.Attributes.ConfigurationStatus, Xml.AttributeValues.ConfigurationStatus.Complete));
            }
            else
            {
                businessLevelElement.Add(new XAttribute(Xml.Attributes.ConfigurationStatus, ConfigurationStatus));
            }
            // Written unconditionally as the enum member's name, lowercased with the current
            // culture's rules.
            businessLevelElement.Add(new XAttribute(Xml.Attributes.CheckStatus, CheckStatus.ToString().ToLower()));

            // The version attribute comes last and only appears when XmlVersion holds text.
            if (!String.IsNullOrEmpty(XmlVersion))
            {
                businessLevelElement.Add(new XAttribute(Xml.Attributes.XmlVersion, XmlVersion));
            }

            return businessLevelElement;
        }

        public string XmlVersion { get; set; }

        /// <summary>
        /// A struct used only as a container for constant names and values. It is never
        /// instantiated for data.
        /// </summary>
        public struct Xml
        {
            public struct AttributeValues
            {
                public struct ConfigurationStatus
                {
                    public const string Complete = "complete";

                    public const string Empty = "empty";
                }

                public struct ConfiguratorName
                {
                    public const string TiaSelectionTool = "TIA Selection Tool";
                }
            }

            public struct Attributes
            {
                public const string CheckStatus = "checkStatus";

                public const string ConfigurationStatus = "configurationStatus";

                public const string ConfiguratorName = "configuratorName";

                public const string ConfiguratorVersion = "configuratorVersion";

                public const string XmlVersion = "xmlVersion";
            }

            public struct Elements
            {
                public const string Business = "business";
            }
        }
    }
}
