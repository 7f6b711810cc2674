/*
 * Models a V100 device with the Device role. Comment and TypeIdentifier are stored as named
 * attribute entries rather than as XML members.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/Device")]
    [ApcVersion(ApcVersion.V100)]
    internal class Device : AutomationMlModelBase, Interface.IDevice
    {
        public Device()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/Device"
                }
            ];
            InternalElement = [];
        }

        /// <summary>
        /// nameof ties each attribute key to its property name, so renaming Comment or
        /// TypeIdentifier changes the key that is written to and searched for in documents.
        /// </summary>
        [XmlIgnore]
        public string? Comment
        {
            get { return TryGetAttributeValue(nameof(Comment)); }
            set { SetAttributeValue(nameof(Comment), value); }
        }

        [XmlIgnore]
        public string? TypeIdentifier
        {
            get { return TryGetAttributeValue(nameof(TypeIdentifier)); }
            set { SetAttributeValue(nameof(TypeIdentifier), value); }
        }
    }
}
