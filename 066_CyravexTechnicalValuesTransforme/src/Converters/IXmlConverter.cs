using System.Xml.Linq;

namespace Cyravex.TechnicalValuesTransformer.Core.Converters;

/// <summary>
/// Turns one kind of technical data into an XML document and back; each format has its own
/// default namespace, by which the storages pick the converter.
/// </summary>
internal interface IXmlConverter<TValue>
{
    IEnumerable<TValue> ConvertFromXml(XElement xmlData);

    XElement ConvertToXml(IEnumerable<TValue> data);
}

/// <summary>
/// A flat format: a root element holding one element per item, with its fields as attributes.
/// </summary>
internal abstract class FlatXmlConverter<TValue> : IXmlConverter<TValue>
{
    private readonly XNamespace _ns;
    private readonly string _rootName;
    private readonly string _itemName;

    protected FlatXmlConverter(string ns, string rootName, string itemName)
    {
        _ns = ns;
        _rootName = rootName;
        _itemName = itemName;
    }

    public IEnumerable<TValue> ConvertFromXml(XElement xmlData)
        => xmlData.Elements(_ns + _itemName).Select(item => FromElement(item)).ToList();

    public XElement ConvertToXml(IEnumerable<TValue> data)
        => new XElement(_ns + _rootName, data.Select(item => new XElement(_ns + _itemName, ToAttributes(item))));

    protected abstract TValue FromElement(XElement item);

    protected abstract IEnumerable<XAttribute> ToAttributes(TValue item);

    protected static string Read(XElement item, string attribute) => (string)item.Attribute(attribute);
}
