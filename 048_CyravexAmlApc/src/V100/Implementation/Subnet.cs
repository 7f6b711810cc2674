/*
 * Models a V100 subnet with the Subnet role and a Type string kept as an attribute entry.
 * ModelFactory gives it a logical endpoint as its only external interface.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/Subnet")]
    [ApcVersion(ApcVersion.V100)]
    internal class Subnet : AutomationMlModelBase, ISubnet
    {
        public Subnet()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/Subnet"
                }
            ];
            InternalElement = [];
        }

        [XmlIgnore]
        public string? Type
        {
            // Returns whatever text is stored under Type; no set of allowed values is enforced
            // here.
            get { return TryGetAttributeValue(nameof(Type)); }
            set { SetAttributeValue(nameof(Type), value); }
        }
    }
}
