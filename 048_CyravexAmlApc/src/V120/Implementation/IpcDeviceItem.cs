/*
 * Extends the V120 DeviceItem so it also implements IDevice and keeps PositionNumber as an integer
 * attribute. After any attribute write, it rewrites every attribute whose value reads "300" to
 * "100".
 */
using System;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;
using Cyravex.Collections;

namespace Cyravex.Aml.Apc.V120.Implementation;

[ApcVersion(ApcVersion.V120)]
internal class IpcDeviceItem : DeviceItem, Interface.IDevice
{
    [XmlIgnore]
    public override int PositionNumber
    {
        get
        {
            // A missing or non-numeric PositionNumber reads as 0.
            _ = int.TryParse(TryGetAttributeValue("PositionNumber"), out var result);
            return result;
        }

        set => SetAttributeValue("PositionNumber", value);
    }

    protected override void SetAttributeValue(string attributeName, object value)
    {
        base.SetAttributeValue(attributeName, value);

        // Scans all attributes, not just the one just written, so any earlier "300" value is also
        // replaced.
        Attribute.ForEach(SetSubValues);
    }

    private static void SetSubValues(AttributeType attributeType)
    {
        if (attributeType.Value.ToString() == "300")
        {
            attributeType.Value = "100";
        }
    }
}
