using System.Globalization;
using System.Xml.Linq;
using Cyravex.Shared.Units;
using Cyravex.TechnicalValuesTransformer.Core.Helpers;
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

namespace Cyravex.TechnicalValuesTransformer.Core.Converters;

/// <summary>
/// Technical values ("ts"): one element per value with Mlfb, PmdKey, value text and unit name.
/// </summary>
internal class TechnicalValuesXmlConverter : FlatXmlConverter<ITechnicalValueWithUnit>
{
    public TechnicalValuesXmlConverter()
        : base("http://www.cyravex.de/XmlData/ts", "TechnicalValues", "TechnicalValue")
    {
    }

    protected override ITechnicalValueWithUnit FromElement(XElement item)
        => new TechnicalValue(Read(item, "Mlfb"), Read(item, "PmdKey"), TechnicalValueText.ToValue(Read(item, "Value"), Read(item, "Unit")));

    protected override IEnumerable<XAttribute> ToAttributes(ITechnicalValueWithUnit item)
        => [new XAttribute("Mlfb", item.Mlfb ?? string.Empty), new XAttribute("PmdKey", item.PmdKey ?? string.Empty),
            new XAttribute("Value", item.ValueWithUnit.ToString()), new XAttribute("Unit", item.ValueWithUnit.Unit.Name ?? item.ValueWithUnit.Unit.Symbol)];
}

/// <summary>
/// Technical values ("tsV2"): the values grouped by Mlfb, M elements holding V elements (key, value, unit).
/// </summary>
internal class TechnicalValuesByMlfbXmlConverter : IXmlConverter<ITechnicalValueWithUnit>
{
    private static readonly XNamespace Ns = "http://www.cyravex.de/XmlData/tsV2";

    public IEnumerable<ITechnicalValueWithUnit> ConvertFromXml(XElement xmlData)
        => xmlData.Elements(Ns + "M")
                  .SelectMany(m => m.Elements(Ns + "V").Select(v => (ITechnicalValueWithUnit)new TechnicalValue(
                      (string)m.Attribute("n"), (string)v.Attribute("k"), TechnicalValueText.ToValue((string)v.Attribute("v"), (string)v.Attribute("u")))))
                  .ToList();

    public XElement ConvertToXml(IEnumerable<ITechnicalValueWithUnit> data)
        => new XElement(Ns + "Ms", data.GroupBy(item => item.Mlfb).Select(mlfb => new XElement(Ns + "M", new XAttribute("n", mlfb.Key ?? string.Empty),
            mlfb.Select(item => new XElement(Ns + "V", new XAttribute("k", item.PmdKey ?? string.Empty), new XAttribute("v", item.ValueWithUnit.ToString()),
                new XAttribute("u", item.ValueWithUnit.Unit.Name ?? item.ValueWithUnit.Unit.Symbol))))));
}

internal static class TechnicalValueText
{
    /// <summary>
    /// The unit is looked up by name, then by symbol (UnitHelper); the text (invariant culture) is
    /// read in that unit. Without a known unit the text stays a string value.
    /// </summary>
    public static ValueWithUnit ToValue(string value, string unitName)
    {
        var unit = new UnitHelper().TryGetUnit(unitName);
        return unit != null ? value.As(unit, CultureInfo.InvariantCulture) : value.As(Unit.String);
    }
}
