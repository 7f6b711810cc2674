/*
 * Models the caller element of an industry configuration document and converts it both ways with
 * XElement. GetAttributes decides which attributes exist, and ToXElement writes exactly those. The
 * implicit conversion reads the same attribute names back, parsing the action text into the enum.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using static Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues.Caller;
using Cyravex.Xml;
using AttributeValues = Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues.Caller.AttributeValues;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

[DebuggerDisplay("Action={Action}, Name={Name}, Language={Language}, Version={Version}, XmlVersion={XmlVersion}")]
public class CallerElement : BaseIndustryConfigurationElement
{
    public AttributeValues.ActionTypes Action
    {
        get;
        set;
    }

    /// <summary>
    /// Lazily yields pairs in a fixed order: action, language, name, version, xmlVersion. The
    /// action is always emitted, using its enum member name from ToString. Each other value is
    /// skipped when null or empty, so Action=None with only Name set yields two pairs.
    /// </summary>
    public IEnumerable<KeyValuePair<string, string>> GetAttributes()
    {
        yield return new KeyValuePair<string, string>("action", Action.ToString());
        if (!string.IsNullOrEmpty(Language))
        {
            yield return new KeyValuePair<string, string>("language", Language);
        }

        if (!string.IsNullOrEmpty(Name))
        {
            yield return new KeyValuePair<string, string>("name", Name);
        }

        if (!string.IsNullOrEmpty(Version))
        {
            yield return new KeyValuePair<string, string>("version", Version);
        }

        if (!string.IsNullOrEmpty(XmlVersion))
        {
            yield return new KeyValuePair<string, string>("xmlVersion", XmlVersion);
        }
    }

    public string Name
    {
        get;
        set;
    }

    public string Language
    {
        get;
        set;
    }

    public string Version
    {
        get;
        set;
    }

    public string XmlVersion
    {
        get;
        set;
    }

    /// <summary>
    /// Attributes are added in the order GetAttributes yields them, and nothing else is added, so
    /// the element has no child content.
    /// </summary>
    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        var caller = CreateXElement(Xml.Elements.Caller, includeNamespaceAttribute);

        foreach (var attribute in GetAttributes())
        {
            caller.Add(new XAttribute(attribute.Key, attribute.Value));
        }

        return caller;
    }

    /// <summary>
    /// The action attribute is parsed case-insensitively, so "none" and "None" map to the same
    /// member. If the text names no member, Enum.Parse throws and no CallerElement is created.
    /// </summary>
    public static implicit operator CallerElement(XElement element)
    {
        var action = element.GetAttributeValue("action");

        return new CallerElement
        {
            Action = (AttributeValues.ActionTypes)Enum.Parse(typeof(AttributeValues.ActionTypes), action, true),
            Language = element.GetAttributeValue("language"),
            Name = element.GetAttributeValue("name"),
            Version = element.GetAttributeValue("version"),
            XmlVersion = element.GetAttributeValue("xmlVersion")
        };

    }

    /// <summary>
    /// Holds the element name used both when writing and when DeserializeCaller checks the element
    /// it found.
    /// </summary>
    public struct Xml
    {
        public struct Elements
        {
            public const string Caller = "caller";
        }
    }
}
