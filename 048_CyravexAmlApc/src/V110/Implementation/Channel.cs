/*
 * Models an I/O channel interface whose values are all kept as named attribute entries, read
 * through TryGetAttributeValue and written through SetAttributeValue. The numeric properties are
 * stored as text and parsed back on every read.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Implementation;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using System;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationInterfaceClassLib/Channel")]
    internal class Channel : AutomationMlInterfaceBase, IChannel
    {
        public Channel()
        {
            // Starts with an empty attribute array rather than null.
            Attribute = Array.Empty<AttributeType>();
            RefBaseClassPath = "AutomationProjectConfigurationInterfaceClassLib/Channel";
        }

        public string IoType
        {
            get => TryGetAttributeValue("IoType");
            set => SetAttributeValue("IoType", value);
        }

        public int Length
        {
            get
            {
                // A missing or non-numeric value is not an error: TryParse leaves result at 0, so
                // absent, empty or "abc" text reads as 0.
                int.TryParse(TryGetAttributeValue("Length"), out var result);
                return result;
            }
            set => SetAttributeValue("Length", value);
        }

        public int Number
        {
            get
            {
                // Same fallback as Length: absent or unparseable text reads as 0.
                int.TryParse(TryGetAttributeValue("Number"), out var result);
                return result;
            }
            set => SetAttributeValue("Number", value);
        }

        public string Type
        {
            get => TryGetAttributeValue("Type");
            set => SetAttributeValue("Type", value);
        }
    }
}
