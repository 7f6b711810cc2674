// Written from its callers (049 ArticlePrice, 016 ControlServices, ArticleInformationViewModel, OrderExportService): the
// quantity unit of an article in the current language, by the program's text ids
// "CA.AL.BaseQuantityUnit.<unit>.Single|Multiple" (as 016 OrderListModernModelTexts builds them).
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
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
}
