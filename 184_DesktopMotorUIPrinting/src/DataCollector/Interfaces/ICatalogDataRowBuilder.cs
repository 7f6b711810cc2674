/*
 * Contract for building rows of the motor catalog data blocks. It builds a two-label local header,
 * rows from nullable SZDouble values with an optional derated value, symbol and unit group, rows
 * made only from text ids, and a row with a plain string value. It also composes a symbol from a
 * base and a subscript. The culture parameter defaults to null in every row overload.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Printing.DataCollector.Interfaces
{
    public interface ICatalogDataRowBuilder
    {
        CatalogDataRow BuildLocalHeader(string labelIdleft, string labelIdright, CultureInfo culture);

        /// <summary>
        /// Value and derated value are nullable, so a row can show a value without a derated
        /// counterpart; the unit group defaults to none.
        /// </summary>
        CatalogDataRow BuildCatalogDataRow(
            string labelId,
            SZDouble? value,
            string symbol,
            SZDouble? derated,
            UnitGroupId unitGroupId = UnitGroupId.None,
            CultureInfo culture = null);

        CatalogDataRow BuildCatalogDataRow(
            string labelId,
            string valueId,
            string deratedId,
            CultureInfo culture = null);

        /// <summary>
        /// Same as the overload above, but without a symbol argument.
        /// </summary>
        CatalogDataRow BuildCatalogDataRow(
            string labelId,
            SZDouble? value,
            SZDouble? derated,
            UnitGroupId unitGroupId = UnitGroupId.None,
            CultureInfo culture = null);

        CatalogDataRow BuildCatalogDataRowWithStringValue(
            string labelId,
            string value,
            string symbol,
            CultureInfo culture = null);

        string BuildSymbol(string symbol, string subscript);
    }
}
