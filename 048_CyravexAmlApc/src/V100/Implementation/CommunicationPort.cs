/*
 * Models a V100 communication port: a DeviceItem carrying the CommunicationPort role and a Label
 * attribute, plus a reference to its port interface.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/CommunicationPort")]
    [ApcVersion(ApcVersion.V100)]
    internal class CommunicationPort : DeviceItem, Interface.ICommunicationPort
    {
        public CommunicationPort()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/CommunicationPort"
                }
            ];
            InternalElement = [];
        }
        
        /// <summary>
        /// This is a plain auto-property, outside the attribute list and ignored by the serializer,
        /// so it is not filled when a document is read. The serialized interface lives in
        /// ExternalInterface.
        /// </summary>
        [XmlIgnore]
        public ICommunicationPortInterface? CommunicationPortInterface { get; set; }

        [XmlIgnore]
        public string? Label
        {
            get { return TryGetAttributeValue(nameof(Label)); }
            set { SetAttributeValue(nameof(Label), value); }
        }
    }
}
