/*
 * Models a V100 communication interface as a DeviceItem subtype whose role class is
 * CommunicationInterface instead of DeviceItem, with a Label kept as an attribute entry.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/CommunicationInterface")]
    [ApcVersion(ApcVersion.V100)]
    internal class CommunicationInterface : DeviceItem, Interface.ICommunicationInterface
    {
        public CommunicationInterface()
        {
            // The DeviceItem constructor runs first and sets its own arrays and role; these
            // assignments then replace them.
            Attribute = Array.Empty<AttributeType>();
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/CommunicationInterface"
                }
            ];

            InternalElement = Array.Empty<InternalElementType>();
        }

        [XmlIgnore]
        public string? Label
        {
            get { return TryGetAttributeValue(nameof(Label)); }
            set { SetAttributeValue(nameof(Label), value); }
        }
    }
}
