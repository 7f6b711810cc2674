/*
 * Models a V110 device as a system unit. Its manufacturer, comment and type identifier are kept as
 * attribute entries and hidden from direct XML serialization.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Implementation;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Aml.Common.Schema;
using System;
using System.Xml.Serialization;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/Device")]
    internal class Device : AutomationMlModelBase, IDevice
    {
        public Device()
        {
            // Attributes and child elements start as empty arrays, not null.
            Attribute = Array.Empty<AttributeType>();
            // Declares exactly one supported role class, pointing at the same device role path as
            // the RefRoleClass tag on the class.
            SupportedRoleClass = new[]
            {
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/Device"
                }
            };
            InternalElement = Array.Empty<InternalElementType>();
        }

        [XmlIgnore]
        public string Manufacturer
        {
            get => TryGetAttributeValue("Manufacturer");
            set => SetAttributeValue("Manufacturer", value);
        }

        [XmlIgnore]
        public string Comment
        {
            get => TryGetAttributeValue("Comment");
            set => SetAttributeValue("Comment", value);
        }

        [XmlIgnore]
        public string TypeIdentifier
        {
            get => TryGetAttributeValue("TypeIdentifier");
            set => SetAttributeValue("TypeIdentifier", value);
        }
    }
}
