/*
 * Wraps a channel interface for V120. Its I/O type, type, length and number are stored as named
 * attributes of the element, and the base class's attribute helpers read and write them.
 */
using System;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V120.Implementation;

[RefRoleClass("AutomationProjectConfigurationInterfaceClassLib/Channel")]
internal class Channel : AutomationMlInterfaceBase, IChannel
{
    /// <summary>
    /// Starts with an empty attribute array and sets the base class path to the same path the
    /// RefRoleClass attribute names.
    /// </summary>
    public Channel()
    {
        Attribute = Array.Empty<AttributeType>();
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
            // When Length is missing or is not an integer, TryParse fails and the getter returns 0
            // without throwing.
            _ = int.TryParse(TryGetAttributeValue("Length"), out var result);
            return result;
        }
        set => SetAttributeValue("Length", value);
    }

    public int Number
    {
        get
        {
            // Works like Length: a missing or non-numeric Number reads as 0.
            _ = int.TryParse(TryGetAttributeValue("Number"), out var result);
            return result;
        }
        set => SetAttributeValue("Number", value);
    }

    public string? Type
    {
        get => TryGetAttributeValue("Type");
        set => SetAttributeValue("Type", value);
    }
}
