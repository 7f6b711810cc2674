/*
 * An immutable triple of attribute, property name and property value, with value equality over all
 * three strings. Its hash feeds the XOR-combined keys in XamlRendererCache, and PropertyName is
 * matched against element names by XamlVisitorFilter.
 */
using System.Diagnostics;
using System.Text;

// ReSharper disable once CheckNamespace

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

[DebuggerDisplay("Attribute={Attribute}, PropertyName={PropertyName}, PropertyValue={PropertyValue}")]
public class XamlRendererCustomizeProperty
{
    public XamlRendererCustomizeProperty(string attribute, string propertyName, string propertyValue)
    {
        Attribute = attribute;
        PropertyName = propertyName;
        PropertyValue = propertyValue;
    }

    public string Attribute { get; private set; }

    public string PropertyName { get; private set; }

    public string PropertyValue { get; private set; }

    public override bool Equals(object obj)
    {
        var xamlRendererCustomizeProperty = obj as XamlRendererCustomizeProperty;

        if (xamlRendererCustomizeProperty == null)
            return false;

        // This calls the typed overload, which compares the three strings ordinally with ==.
        return Equals(xamlRendererCustomizeProperty);
    }

    public bool Equals(XamlRendererCustomizeProperty xamlProperty)
    {
        if (xamlProperty == null)
            return false;

        // Two instances are equal only if all three fields match, and null fields count as equal
        // to each other.
        return Attribute == xamlProperty.Attribute && PropertyName == xamlProperty.PropertyName &&
               PropertyValue == xamlProperty.PropertyValue;
    }

    /// <summary>
    /// The hash is built from the concatenated text, so different splits of the same characters
    /// collide. For example, name "ab" with value "c" hashes like name "a" with value "bc", while
    /// equal objects still hash equally.
    /// </summary>
    public override int GetHashCode()
    {
        var sb = new StringBuilder();
        sb.Append(PropertyName);
        sb.Append(PropertyValue);
        sb.Append(Attribute);
        return sb.ToString().GetHashCode();
    }
}
