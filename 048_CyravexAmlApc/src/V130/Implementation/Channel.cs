/*
 * Exposes an IO channel as an AutomationML interface whose four values are named entries in its
 * attribute list. The constructor starts with an empty list and the channel interface class path,
 * and each property reads and writes through the inherited attribute helpers.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Implementation;

[RefRoleClass("AutomationProjectConfigurationInterfaceClassLib/Channel")]
internal class Channel : AutomationMlInterfaceBase, IChannel
{
    public Channel()
    {
        Attribute = [];
        RefBaseClassPath = "AutomationProjectConfigurationInterfaceClassLib/Channel";
    }

    public string? IoType
    {
        get => TryGetAttributeValue("IoType");
        set => SetAttributeValue("IoType", value);
    }

    public int Length
    {
        get
        {
            var attributeValue = TryGetAttributeValue("Length");
            // A missing or unparsable value gives 0, because TryParse leaves the out value at 0 on
            // failure; for example "16" reads as 16 and "x16" reads as 0.
            _ = int.TryParse(attributeValue, out int res);
            return res;
        }
        set => SetAttributeValue("Length", value);
    }

    public int Number
    {
        get
        {
            var attributeValue = TryGetAttributeValue("Number");
            _ = int.TryParse(attributeValue, out int res);
            return res;
        }
        set => SetAttributeValue("Number", value);
    }

    public string? Type
    {
        get => TryGetAttributeValue("Type");
        set => SetAttributeValue("Type", value);
    }
}
