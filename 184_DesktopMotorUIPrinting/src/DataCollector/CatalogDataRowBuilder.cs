/*
 * Builds the label/symbol/value/derated rows of the printed catalog data tables. Each row's label
 * is looked up as a translated text through the injected format helper, and numeric values are
 * turned into value-and-unit strings by the same helper. The derated value is rounded to no more
 * significant digits than the nominal value, so both columns show matching precision. The builder
 * keeps no state besides the helper, so its methods can be called in any order.
 */
using System.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Common.UI.Printing.Helpers;
using Siemens.Sizer.Significance;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Motor.UI.Printing.DataCollector
{
    public class CatalogDataRowBuilder : ICatalogDataRowBuilder
    {
        /// <summary>
        /// Supplies every translated label and every formatted value-with-unit string this builder
        /// produces.
        /// </summary>
        private readonly IFormatHelper _formatHelper;

        public CatalogDataRowBuilder(IFormatHelper formatHelper)
        {
            _formatHelper = formatHelper;
        }

        /// <summary>
        /// Makes a header row for a table section rather than a data row.
        /// </summary>
        public CatalogDataRow BuildLocalHeader(string labelIdleft, string labelIdright, CultureInfo culture)
        {
            string labelSymbol = string.Empty;
            string labelText = _formatHelper.GetTranslatedText(labelIdleft);
            string labelTextOptionSpecific = _formatHelper.GetTranslatedText(labelIdright);

            // The first column stays empty, and the two translated labels go in the positions that
            // BuildCatalogDataRow fills with the value and derated strings, so each heading sits
            // above its column.
            return new CatalogDataRow(labelSymbol, string.Empty, labelText, labelTextOptionSpecific);
        }

        public CatalogDataRow BuildCatalogDataRow(string labelId, SZDouble? value, string symbol, SZDouble? derated, UnitGroupId unitGroupId = UnitGroupId.Undefined, CultureInfo? culture = null)
        {
            culture ??= CultureInfo.GetCultureInfo("en");
            var hasDerated = derated != null;
            // Rounds the derated value to the smaller of the two significant-digit counts, e.g. a
            // value with 3 digits and a derated value with 5 gives a derated value rounded to 3
            // digits.
            var deratedValDouble = Significance.RoundToSigDigits(derated.GetValueOrDefault().Value, Math.Min(value.GetValueOrDefault().SigDigits, derated.GetValueOrDefault().SigDigits)).Item1;
            // The rounded derated number is printed only when a derated value was passed;
            // otherwise the derated column is an empty string.
            var deratedStringToPrint = hasDerated ? _formatHelper.FormatValueUnit(new NumericOutputValue(deratedValDouble,
                                                                            unitGroupId, null)) : string.Empty;
            var text = _formatHelper.GetTranslatedText(labelId);
            var valueString = _formatHelper.FormatValueUnit(new NumericOutputValue(value,
                                                              unitGroupId, null));            
            return new CatalogDataRow(text, symbol, valueString, deratedStringToPrint);
        }

        /// <summary>
        /// Build catalog data row with no unit translation or formatting (might be used for catalog data values that are not numeric, e.g. manufacturer name))
        /// </summary>
        public CatalogDataRow BuildCatalogDataRow(string labelId, string valueId, string deratedId, CultureInfo? culture = null)
        {
            culture ??= CultureInfo.GetCultureInfo("en");
            // Unlike the numeric overloads, all three ids are passed through translation, so value
            // and derated must be text ids rather than ready-made strings.
            return new CatalogDataRow(_formatHelper.GetTranslatedText(labelId),
                                      _formatHelper.GetTranslatedText(valueId),
                                      _formatHelper.GetTranslatedText(deratedId));
        }

        /// <summary>
        /// Works like the overload with a symbol, but uses the three-column row form, so the row
        /// has no symbol column.
        /// </summary>
        public CatalogDataRow BuildCatalogDataRow(string labelId, SZDouble? value, SZDouble? derated, UnitGroupId unitGroupId = UnitGroupId.Undefined, CultureInfo? culture = null)
        {
            culture ??= CultureInfo.GetCultureInfo("en");
            var hasDerated = derated != null;

            var deratedValDouble = Significance.RoundToSigDigits(derated.GetValueOrDefault().Value, Math.Min(value.GetValueOrDefault().SigDigits, derated.GetValueOrDefault().SigDigits)).Item1;

            return new CatalogDataRow(
                _formatHelper.GetTranslatedText(labelId),
                _formatHelper.FormatValueUnit(new NumericOutputValue(value,
                                                                     unitGroupId, null)),
                hasDerated
                    ? _formatHelper.FormatValueUnit(new NumericOutputValue(deratedValDouble,
                                                        unitGroupId, null))
                    : string.Empty);
        }

        /// <summary>
        /// Only the label is translated; the value and symbol are printed exactly as given, and the
        /// derated column is always empty.
        /// </summary>
        public CatalogDataRow BuildCatalogDataRowWithStringValue(string labelId, string value, string symbol, CultureInfo? culture = null)
        {
            culture ??= CultureInfo.GetCultureInfo("en");

            return new CatalogDataRow
            (
                _formatHelper.GetTranslatedText(labelId),
                symbol, 
                value,
                string.Empty
            );
        }

        /// <summary>
        /// Wraps the subscript in HTML sub tags, e.g. "I" and "N" give "I&lt;sub&gt;N&lt;/sub&gt;";
        /// a null subscript joins as an empty string, giving "I&lt;sub&gt;&lt;/sub&gt;".
        /// </summary>
        public string BuildSymbol(string symbol, string subscript)
        {
            return symbol + "<sub>" + subscript + "</sub>";
        }
    }
}
