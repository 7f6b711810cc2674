/*
 * Models a V100 network node with the Node role. Its address, mask, type, protocol selection and
 * device number are all stored as named attribute entries through the shared get and set helpers.
 */
using System;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/Node")]
    [ApcVersion(ApcVersion.V100)]
    internal class Node : AutomationMlModelBase, INode
    {
        public Node()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/Node"
                }
            ];

            InternalElement = [];
        }

        /// <inheritdoc />
        /// <remarks>Attribut darf in TIA Portal nicht mehr gesetzt werden.</remarks>
        [Obsolete("Attribut darf in TIA Portal nicht mehr gesetzt werden.")]
        public string? DeviceNumber
        {
            // DeviceNumber can still be read and written for existing documents, but each use in
            // code draws an obsolete-member warning.
            get { return TryGetAttributeValue(nameof(DeviceNumber)); }
            set { SetAttributeValue(nameof(DeviceNumber), value); }          
        }
        
        public string? IpProtocolSelection
        {
            get { return TryGetAttributeValue(nameof(IpProtocolSelection)); }
            set { SetAttributeValue(nameof(IpProtocolSelection), value); }               
        }

        [XmlIgnore]
        public string? NetworkAddress
        {
            // The address is stored as given, with no format check, so any text is accepted.
            // CreateNode fills it together with SubnetMask.
            get { return TryGetAttributeValue(nameof(NetworkAddress)); }
            set { SetAttributeValue(nameof(NetworkAddress), value); }
        }

        [XmlIgnore]
        public string? SubnetMask
        {
            get { return TryGetAttributeValue(nameof(SubnetMask)); }
            set { SetAttributeValue(nameof(SubnetMask), value); }
        }

        [XmlIgnore]
        public string? Type
        {
            // nameof makes the key the word Type. Subnet keeps its own Type entry under the same
            // key.
            get { return TryGetAttributeValue(nameof(Type)); }
            set { SetAttributeValue(nameof(Type), value); }
        }
    }
}
