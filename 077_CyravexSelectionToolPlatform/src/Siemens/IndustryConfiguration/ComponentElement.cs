/*
 * Models a component of the configuration: order number, description, quantity and a list of
 * property elements, written out by ToXElement. IndustryConfigurationDeserializer reuses the
 * nested Xml constants to read components and component groups and to derive device types.
 * Changing a constant therefore changes both writing and reading.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

[DebuggerDisplay("OrderNo={OrderNo}, Quantity={Quantity}, Description={Description}")]
public class ComponentElement : BaseIndustryConfigurationElement
{
    /// <summary>
    /// The list is created once and exposed only through Properties, so callers fill it by adding
    /// items rather than replacing it.
    /// </summary>
    readonly IList<PropertyElement> _properties = new List<PropertyElement>();

    public string Description
    {
        get; set;
    }

    public string OrderNo
    {
        get; set;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
    public IList<PropertyElement> Properties
    {
        get { return _properties; }
    }

    public string Quantity
    {
        get; set;
    }

    /// <summary>
    /// Writes orderNo and quantity only when they are non-empty. Description is always written, as
    /// an empty string when unset, and typeID is always "1". A properties child is created only
    /// when at least one property exists. For example, two properties give one properties child
    /// holding two converted elements, while a component with none has attributes only.
    /// </summary>
    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        var component = CreateXElement(Xml.Elements.Component, includeNamespaceAttribute);

        if (!string.IsNullOrEmpty(OrderNo))
        {
            component.Add(new XAttribute(Xml.Attributes.OrderNo, OrderNo));
        }

        component.Add(string.IsNullOrEmpty(Description)
            ? new XAttribute(Xml.Attributes.Description, string.Empty)
            : new XAttribute(Xml.Attributes.Description, Description));

        if (!string.IsNullOrEmpty(Quantity))
        {
            component.Add(new XAttribute(Xml.Attributes.Quantity, Quantity));
        }

        component.Add(new XAttribute(Xml.Attributes.TypeId, "1"));

        if (!Properties.Any())
        {
            return component;
        }

        // The properties child gets the same namespace choice as the component, while each
        // property is converted with its default argument.
        var properties = CreateXElement(Xml.Elements.Properties, includeNamespaceAttribute);

        component.Add(properties);

        foreach (var element in Properties)
        {
            properties.Add(element.ToXElement());
        }

        return component;
    }

    public struct Xml
    {
        public struct Attributes
        {
            public const string Description = "description";
            public const string OrderNo = "orderNo";
            public const string Quantity = "quantity";
            public const string TypeId = "typeID";
            public const string Value = "value";

            public const string Name = "name";
            public const string Type = "type";
            public const string ReferenceId = "referenceID";

            public const string CommunicationCountDp = "communicationCountDP";
            public const string CommunicationCountPn = "communicationCountPN";
            public const string Status = "status";
        }

        public struct Elements
        {
            public const string Component = "component";
            public const string Properties = "properties";
            public const string ZOption = "ZOption";
        }

        /// <summary>
        /// GetDeviceType compares the type attribute only against S71500, ignoring case, so any
        /// other value here leads to the drive system device type.
        /// </summary>
        public struct TypeValues
        {
            public const string Drive = "DRIVE";
            public const string S7300 = "S7-300";
            public const string S71500 = "S7-1500";
            public const string Simotion = "DRIVE";
            public const string Sinumerik = "SINUMERIK";
        }
    }
}
