/*
 * Builds the display text of a technical compare cell once, in the constructor, and ToString
 * returns that stored text. The raw value, or a "from .. to" pair for ranges, is normalised and
 * followed by the unit. Price and MLFB values pass through unchanged. Other comma-separated values
 * are rejoined with exactly one comma and space between the trimmed parts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.UI;

internal class TechnicalCompareCell
{
    public enum TechnicalCompareTypes
    {
        DefaultType = 0,
        MlfbType = 1,
        PriceType = 2
    }

    public TechnicalCompareCell(string value, string unit, TechnicalCompareTypes technicalCompareType = TechnicalCompareTypes.DefaultType)
    {
        CellValue = value;
        string text = GetLanguageSpecificText(value, technicalCompareType);
        // Example: value "5" and unit "kg" give "5 kg"; an empty value with unit "V" gives " V".
        CompareValue = $"{text} {unit}";
    }

    public TechnicalCompareCell(string value1, string value2, string unit, TechnicalCompareTypes technicalCompareType = TechnicalCompareTypes.DefaultType)
    {
        // CellValue keeps the raw range, and the unit appears only once, at the end of
        // CompareValue: "1" and "10" with "mm" give "1 .. 10 mm".
        CellValue = $"{value1} .. {value2}";
        string fromText = GetLanguageSpecificText(value1, technicalCompareType);
        string toText = GetLanguageSpecificText(value2, technicalCompareType);
        CompareValue = $"{fromText} .. {toText} {unit}";
    }

    public string CellValue { get; set; }

    public string CompareValue { get; }

    private static string GetLanguageSpecificText(string cellValue, TechnicalCompareTypes type)
    {
        if (string.IsNullOrEmpty(cellValue))
        {
            return string.Empty;
        }

        if (type == TechnicalCompareTypes.PriceType || type == TechnicalCompareTypes.MlfbType)
        {
            return cellValue;
        }

        if (cellValue.Contains(","))
        {
            string[] values = Regex.Split(cellValue, ",");

            // Example: " a ,b " becomes "a, b".
            return string.Join(", ", values.Select(v => v.Trim()));
        }

        return cellValue;
    }

    public override string ToString() => CompareValue;
}
