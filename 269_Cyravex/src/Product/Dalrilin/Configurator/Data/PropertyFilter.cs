/*
 * Wraps XML filter and option elements as read-only objects whose values are all read in the
 * constructor.
 */
using System.Globalization;
using System.Xml.Linq;

namespace Cyravex.Product.Dalrilin.Configurator.Data;

public class OptionValue
{
    /// <summary>
    /// Every attribute here is required. The ! only silences the null warning, so a missing
    /// attribute throws NullReferenceException, and a non-integer sorting throws FormatException.
    /// </summary>
    public OptionValue(XElement itemElement)
    {
        Name = itemElement.Attribute("name")!.Value;
        Value = itemElement.Attribute("value")!.Value;
        Sorting = Convert.ToInt32(itemElement.Attribute("sorting")!.Value, CultureInfo.InvariantCulture);
        TextId = itemElement.Attribute("textId")!.Value;
    }

    public string Name { get; }

    public int Sorting { get; }

    public string TextId { get; }

    public string Value { get; }
}

public class PropertyFilter
{
    public PropertyFilter(XElement filterElement)
    {
        Min = filterElement.Attribute("min")!.Value;
        // Only max and default are optional, and they stay null when absent.
        Max = filterElement.Attribute("max")?.Value;
        Default = filterElement.Attribute("default")?.Value;
        OptionList = filterElement.Attribute("optionList")!.Value;
        ArticleOption = filterElement.Attribute("articleOption")!.Value;
    }

    public string ArticleOption { get; }

    public string? Default { get; }

    public string? Max { get; }

    public string Min { get; }

    public string OptionList { get; }
}
