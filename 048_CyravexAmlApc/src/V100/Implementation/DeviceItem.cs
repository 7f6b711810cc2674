/*
 * Models a V100 device item, the base class of communication interfaces and ports. Each property
 * is a view onto an entry of the attribute list. String properties pass the stored text through
 * unchanged. BuiltIn and PositionNumber are parsed from the stored text on every read, so a
 * malformed entry reads back as the type's default.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/DeviceItem")]
    [ApcVersion(ApcVersion.V100)]
    internal class DeviceItem : AutomationMlModelBase, Interface.IDeviceItem
    {
        public DeviceItem()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/DeviceItem"
                }
            ];
            InternalElement = [];
        }
        [XmlIgnore]
        public bool BuiltIn
        {
            get
            {
                // A missing or unparsable entry leaves b false. Parsing ignores case, so "True"
                // and "true" both give true.
                bool.TryParse(TryGetAttributeValue(nameof(BuiltIn)), out var b);
                return b;
            }
            set
            {
                SetAttributeValue(nameof(BuiltIn), value);
            }
        }
        
        [XmlIgnore]
        public string? Comment
        {
            get { return TryGetAttributeValue(nameof(Comment)); }
            set { SetAttributeValue(nameof(Comment), value); }            
        }
        
        [XmlIgnore]
        public string? DeviceItemType
        {
            get { return TryGetAttributeValue(nameof(DeviceItemType)); }
            set { SetAttributeValue(nameof(DeviceItemType), value); }               
        }

        [XmlIgnore]
        public string? FirmwareVersion
        {
            get { return TryGetAttributeValue(nameof(FirmwareVersion)); }
            set { SetAttributeValue(nameof(FirmwareVersion), value); }               
        }

        /// <inheritdoc />
        public string? LocationIdentifierIec
        {
            // The stored key contains a space, so a string literal is used instead of nameof. The
            // getter and setter must spell the literal identically.
            get { return TryGetAttributeValue("LocationIdentifier IEC"); }
            set { SetAttributeValue("LocationIdentifier IEC", value); }
        }
        
        /// <inheritdoc />
        public string? PlantDesignationIec
        {
            get { return TryGetAttributeValue("PlantDesignation IEC"); }
            set { SetAttributeValue("PlantDesignation IEC", value); }
        }
        
        [XmlIgnore]
        public virtual int PositionNumber
        {
            get
            {
                // A missing entry or text such as "abc" leaves p at 0, so 0 cannot be told apart
                // from an unset position; "3" gives 3.
                int.TryParse(TryGetAttributeValue(nameof(PositionNumber)), out var p);
                return p;
            }
            set
            {
                SetAttributeValue(nameof(PositionNumber), value);
            }
        }
        
        [XmlIgnore]
        public string? TypeIdentifier
        {
            get { return TryGetAttributeValue(nameof(TypeIdentifier)); }
            set { SetAttributeValue(nameof(TypeIdentifier), value); }               
        }
        
        [XmlIgnore]
        public string? TypeName
        {
            get { return TryGetAttributeValue(nameof(TypeName)); }
            set { SetAttributeValue(nameof(TypeName), value); }               
        }

        public void ClearTypeIdentifier()
        {
            // Uses the same nameof key as the TypeIdentifier property, so the entry cleared here
            // is the one that property reads and writes.
            ClearAttribute(nameof(TypeIdentifier));
        }

        public void ClearTypeName()
        {
            ClearAttribute(nameof(TypeName));
        }
    }
}
