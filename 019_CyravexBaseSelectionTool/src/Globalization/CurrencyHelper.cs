// Written from its callers (268 PriceViewModel/PreviewDeviceViewModel, 269 result and price views): the text
// shown for a price in a currency, in the current culture.
using System.Globalization;

namespace Cyravex.Base.SelectionTool.Globalization;

public static class CurrencyHelper
{
    /// <summary>
    /// Formats a price with two decimals and its currency code, e.g. "1,234.50 EUR".
    /// </summary>
    /// <param name="currencyFirst">Puts the currency before the amount ("EUR 1,234.50").</param>
    /// <param name="withoutGrouping">Leaves out the thousands separators.</param>
    /// <param name="withoutCurrency">Shows the amount alone.</param>
    public static string GetDisplayedPrize(string currency, double price, bool currencyFirst = false, bool withoutGrouping = false, bool withoutCurrency = false)
    {
        var amount = price.ToString(withoutGrouping ? "F2" : "N2", CultureInfo.CurrentCulture);
        if (withoutCurrency || string.IsNullOrEmpty(currency))
        {
            return amount;
        }
        return currencyFirst ? $"{currency} {amount}" : $"{amount} {currency}";
    }
}
