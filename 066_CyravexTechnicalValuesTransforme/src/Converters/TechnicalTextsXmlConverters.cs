/*
 * XML converters for technical header texts, value texts and units. Each builds on
 * FlatXmlConverter with a namespace, a root element name and an item element name, and maps an
 * item to one element's attributes, whose names are kept in fields. Every long-named converter has
 * a protected constructor that takes all the names, and its V2 subclass passes its own namespace
 * and short names through it, so both formats share one mapping. Value texts carry no language
 * attribute. Their language comes from the constructor and is stamped onto every text read.
 */
using System.Xml.Linq;
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

namespace Cyravex.TechnicalValuesTransformer.Core.Converters;

/// <summary>
/// Header texts: one element per text with its id, language and text.
/// </summary>
internal class TechnicalHeaderTextsXmlConverter : FlatXmlConverter<ITechnicalText>
{
    /// <summary>
    /// These fields hold attribute names, not values. The public constructor sets the long names
    /// and the V2 subclass sets the short ones.
    /// </summary>
    private readonly string _id, _language, _text;

    public TechnicalHeaderTextsXmlConverter()
        : this("http://www.cyravex.de/XmlData/TechnicalHeaderTexts", "TechnicalHeaderTexts", "TechnicalHeaderText", "Id", "Language", "Text")
    {
    }

    protected TechnicalHeaderTextsXmlConverter(string ns, string root, string item, string id, string language, string text)
        : base(ns, root, item)
    {
        (_id, _language, _text) = (id, language, text);
    }

    protected override ITechnicalText FromElement(XElement item)
        => new TechnicalText(Read(item, _id), Read(item, _language), Read(item, _text));

    /// <summary>
    /// A null Id, Language or Text is written as an empty string, so every element always gets all
    /// three attributes.
    /// </summary>
    protected override IEnumerable<XAttribute> ToAttributes(ITechnicalText item)
        => [new XAttribute(_id, item.Id ?? string.Empty), new XAttribute(_language, item.Language ?? string.Empty), new XAttribute(_text, item.Text ?? string.Empty)];
}

/// <summary>
/// Header texts, V2: the same with short names.
/// </summary>
internal class TechnicalHeaderTextsShortNamingXmlConverter : TechnicalHeaderTextsXmlConverter
{
    public TechnicalHeaderTextsShortNamingXmlConverter()
        : base("http://www.cyravex.de/XmlData/TechnicalHeaderTextsV2", "Ts", "T", "i", "l", "t")
    {
    }
}

/// <summary>
/// Value texts of one language (the language is not in the file but in its name).
/// </summary>
internal class TechnicalValueTextsXmlConverter : FlatXmlConverter<ITechnicalText>
{
    private readonly string _language, _id, _text;

    public TechnicalValueTextsXmlConverter(string language)
        : this(language, "http://www.cyravex.de/XmlData/TechnicalValueTexts", "TechnicalValueTexts", "TechnicalValueText", "Id", "Text")
    {
    }

    protected TechnicalValueTextsXmlConverter(string language, string ns, string root, string item, string id, string text)
        : base(ns, root, item)
    {
        (_language, _id, _text) = (language, id, text);
    }

    /// <summary>
    /// Every text read gets the constructor's language, whatever file it came from.
    /// </summary>
    protected override ITechnicalText FromElement(XElement item)
        => new TechnicalText(Read(item, _id), _language, Read(item, _text));

    /// <summary>
    /// The language is not written, so text written and then read back with a different constructor
    /// language changes its language.
    /// </summary>
    protected override IEnumerable<XAttribute> ToAttributes(ITechnicalText item)
        => [new XAttribute(_id, item.Id ?? string.Empty), new XAttribute(_text, item.Text ?? string.Empty)];
}

/// <summary>
/// Value texts, V2: the same with short names.
/// </summary>
internal class TechnicalValueTextsShortNamingXmlConverter : TechnicalValueTextsXmlConverter
{
    /// <summary>
    /// Uses the same root and item names, Ts and T, as the header-text V2 converter. Only the
    /// namespace tells the two formats apart.
    /// </summary>
    public TechnicalValueTextsShortNamingXmlConverter(string language)
        : base(language, "http://www.cyravex.de/XmlData/TechnicalValueTextsV2", "Ts", "T", "i", "t")
    {
    }
}

/// <summary>
/// Units: one element per PmdKey with its unit.
/// </summary>
internal class TechnicalUnitsXmlConverter : FlatXmlConverter<ITechnicalUnit>
{
    private readonly string _pmdKey, _unit;

    public TechnicalUnitsXmlConverter()
        : this("http://www.cyravex.de/XmlData/TechnicalValueUnits", "TechnicalValueUnits", "TechnicalValueUnit", "PmdKey", "Unit")
    {
    }

    protected TechnicalUnitsXmlConverter(string ns, string root, string item, string pmdKey, string unit)
        : base(ns, root, item)
    {
        (_pmdKey, _unit) = (pmdKey, unit);
    }

    protected override ITechnicalUnit FromElement(XElement item) => new TechnicalUnit(Read(item, _pmdKey), Read(item, _unit));

    /// <summary>
    /// A null PmdKey or Unit becomes an empty attribute rather than a missing one.
    /// </summary>
    protected override IEnumerable<XAttribute> ToAttributes(ITechnicalUnit item)
        => [new XAttribute(_pmdKey, item.PmdKey ?? string.Empty), new XAttribute(_unit, item.Unit ?? string.Empty)];
}

/// <summary>
/// Units, V2: the same with short names.
/// </summary>
internal class TechnicalUnitsShortNamingXmlConverter : TechnicalUnitsXmlConverter
{
    public TechnicalUnitsShortNamingXmlConverter()
        : base("http://www.cyravex.de/XmlData/TechnicalValueUnitsV2", "Us", "U", "k", "u")
    {
    }
}
