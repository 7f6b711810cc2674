/*
 * Models a V100 IO system with the IoSystem role and a numeric Number kept as an attribute entry.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/IoSystem")]
    [ApcVersion(ApcVersion.V100)]
    internal class IoSystem : AutomationMlModelBase, Common.Interface.IIoSystem
    {
        public IoSystem()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/IoSystem"
                }
            ];
            InternalElement = Array.Empty<InternalElementType>();
        }

        [XmlIgnore]
        public int Number
        {
            get
            {
                // Number is parsed from text on every read, and a missing or non-numeric entry
                // yields 0. For example, "12" gives 12 and "x" gives 0.
                int.TryParse(TryGetAttributeValue(nameof(Number)), out var n);
                return n;
            }
            set { SetAttributeValue(nameof(Number), value); }
        }
    }
}
