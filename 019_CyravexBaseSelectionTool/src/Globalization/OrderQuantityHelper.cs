// Written from its callers (049 ArticlePrice, 016 ControlServices, ArticleInformationViewModel, OrderExportService, OrderListProviderHelper): the
// quantity unit of an article in the current language, by the program's text ids
// "CA.AL.BaseQuantityUnit.<unit>.Single|Multiple" (as 016 OrderListModernModelTexts builds them).
using System.Globalization;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.SelectionTool.Globalization;

public static class OrderQuantityHelper
{
    private const string BaseQuantityUnitTextId = "CA.AL.BaseQuantityUnit";

    /// <summary>
    ///   The localized base quantity unit of the article (e.g. "piece" or "pieces"); empty when the article has none.
    /// </summary>
    public static string GetLocalizedQuantityUnit(string mlfb, bool singular, IProductService productService, ITextProvider<string> textProvider)
    {
        var unit = productService.GetArticlePropertyValue(mlfb, ArticleProperties.Keys.BaseQuantityUnit);
        if (unit is null || unit.IsNull)
        {
            return string.Empty;
        }

        var unitCode = unit.AsString(CultureInfo.InvariantCulture);
        return textProvider.GetText($"{BaseQuantityUnitTextId}.{unitCode}.{(singular ? "Single" : "Multiple")}");
    }

    /// <summary>
    ///   The quantity as the export and the printed order list show it: the number followed by the article's localized
    ///   quantity unit (e.g. "3 packs"); the number alone when the article has no unit.
    /// </summary>
    public static string CreateExportQuantityText(IProductService productService, ITextProvider<string> textProvider, string mlfb, int quantity)
    {
        var unit = GetLocalizedQuantityUnit(mlfb, quantity == 1, productService, textProvider);
        var number = quantity.ToString(CultureInfo.InvariantCulture);
        return string.IsNullOrEmpty(unit) ? number : $"{number} {unit}";
    }

    /// <summary>
    ///   The ordered number of pieces of an order item: its export quantity times the package unit; the export quantity
    ///   itself for units that are not counted in pieces (meters, sets, unknown).
    /// </summary>
    public static string GetOrderQuantity(OrderItem orderItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(orderItem);
        var exportQuantity = orderItem.ExportQuantity;
        var pieces = OrderHelper.CalculatePieces(productService, orderItem.ArticleMlfb, exportQuantity);
        return (pieces ?? exportQuantity).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///   The number of pieces that the article's price is given for (its "PriceQuantity" property); 1 when it has none.
    /// </summary>
    public static int GetPriceQuantity(IProductService productService, string mlfb)
    {
        var priceQuantity = productService.GetArticlePropertyValue(mlfb, ArticleProperties.Keys.PriceQuantity);
        return priceQuantity is null || priceQuantity.IsNull ? 1 : priceQuantity.AsInt();
    }
}
