using System.Linq;

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Text;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;

/// <summary> Texts and translations for the <see cref="OrderListModernModel" />. </summary>
internal class OrderListModernModelTexts
{
    private readonly IPluginRepository _pluginRepository;

    private readonly IProductServiceDataSource _productDataSource;

    private readonly ILocaleAppComponent _localeAppComponent;

    private readonly ITextAppComponent _localeText;

    private readonly IProductService _productService;

    /// <summary> Initializes a new instance of the <see cref="OrderListModernModelTexts" /> class. </summary>
    /// <param name="pluginRepository"> The plugin repository. </param>
    /// <param name="productDataSource"> The service data source from the plugin. </param>
    /// <param name="localeAppComponent"> The locale app component. </param>
    /// <param name="localeText"> The locale text. </param>
    /// <param name="productService"> The product service. </param>
    public OrderListModernModelTexts(IPluginRepository pluginRepository, IProductServiceDataSource productDataSource, ILocaleAppComponent localeAppComponent, ITextAppComponent localeText, IProductService productService)
    {
        _pluginRepository = pluginRepository;
        _productDataSource = productDataSource;
        _localeAppComponent = localeAppComponent;
        _localeText = localeText;
        _productService = productService;
    }

    /// <summary> Gets the text to be displayed above the quantity. </summary>
    /// <param name="container">The type of priority item that is selected.</param>
    public string? GetContainerDetailsText(OrderGrouping container)
    {
        // Only article containers have details text; any other grouping yields null, so no text is
        // shown above the quantity.
        if (!container.IsOfType<ArticleContainer>())
        {
            return null;
        }

        var articleContainer = container.GetTypedContainer<ArticleContainer>();

        // Plugin containers are checked before the built-in container types, so the plugin's own
        // text wins even when its ContainerType matches a built-in name.
        if (_pluginRepository.IsPluginArticleContainer(articleContainer))
        {
            return _productDataSource.GetArticleContainterText(articleContainer, _localeAppComponent.CurrentCulture);
        }

        // Only these two container types have details text; any other type returns null.
        switch (articleContainer.ContainerType)
        {
            case "OrderCountChanges":
                return _localeText.GetText("ContainerOrderCountChanges");
            case "OptimizedArticles":
                return _localeText.GetText("ContainerOptimizedArticles");
            default:
                return null;
        }
    }

    /// <summary> Gets the container text. </summary>
    /// <param name="grouping"> The grouping. </param>
    /// <returns>
    /// Returns the Container name as string if it is a <see cref="ArticleContainer" />, <br />
    /// null if the <see cref="ArticleContainer.ContainerType" /> is null or empty. <br />
    /// Otherwise, the plugin name as string.
    /// </returns>
    public string? GetContainerText(OrderGrouping grouping)
    {
        return GetContainerText(grouping.Container);
    }

    /// <summary> Gets the container text. </summary>
    /// <param name="container"> The container. </param>
    /// <returns>
    ///   Returns the Container name as string if it is a <see cref="ArticleContainer" />, <br />
    ///     null if the <see cref="ArticleContainer.ContainerType" /> is null or empty, <br />
    ///     otherwise the plugin name as string.
    /// </returns>
    public string? GetContainerText(Identifiable container)
    {
        // A container that is not an ArticleContainer gives a null type here and returns null
        // below. This makes the direct casts that follow valid.
        var containerType = (container as ArticleContainer)?.ContainerType;

        if (string.IsNullOrEmpty(containerType))
        {
            return null;
        }

        // Plugin containers take precedence over the built-in types; their text comes from the
        // plugin data source in the current UI culture.
        if (_pluginRepository.IsPluginArticleContainer((ArticleContainer)container))
        {
            return _productDataSource.GetArticleContainterText((ArticleContainer)container, _localeAppComponent.CurrentCulture);
        }

        switch (containerType)
        {
            case "OrderCountChanges":
                // These texts come from the product service by identifier instead of from the
                // locale texts, unlike OptimizedArticles.
                return _productService.GetIdText("Order_Count_Changes", _localeText.CurrentCulture, false);
            case "OptimizedArticles":
                return _localeText.GetText("OptimizedArticles");
            // Single and network articles share one label.
            case "SingleArticles" or "NetworkArticle":
                return _productService.GetIdText("Single_Network_Articles", _localeText.CurrentCulture, false);
            default:
                return null;
        }
    }

    /// <summary> Gets the product text. </summary>
    /// <param name="id"> The identifier. </param>
    public string GetProductText(string id)
    {
        // Passing null as the last argument requests the article text without any further
        // qualifier.
        return _productService.GetArticleText(id, _localeAppComponent.CurrentCulture, null);
    }

    /// <summary> Gets the quantity unit text. </summary>
    /// <param name="quantity"> The quantity. </param>
    /// <param name="unit"> The unit. </param>
    public string GetQuantityUnitText(int quantity, string unit)
    {
        var unitResource = LocalizedUnitText(quantity, unit);
        // The number is written unformatted in front of the localized unit text, separated by a
        // space.
        return $"{quantity} {unitResource}";
    }

    /// <summary> Gets the localized unit text. </summary>
    /// <param name="quantity"> The quantity. </param>
    /// <param name="unit"> The unit. </param>
    public string LocalizedUnitText(int quantity, string unit)
    {
        // The text id is built from the unit code and a singular or plural suffix. Exactly 1
        // selects "Single"; every other value, including 0 and negatives, selects "Multiple". For
        // example, 3 with "ST" gives "CA.AL.BaseQuantityUnit.ST.Multiple".
        var textId = $"{"CA.AL.BaseQuantityUnit"}.{unit}.{(quantity == 1 ? "Single" : "Multiple")}";
        return _localeText.GetText(textId);
    }

    /// <summary> Gets the drive train text. </summary>
    /// <param name="dt"> The dt. </param>
    /// <param name="driveTrainService"> The drive train service. </param>
    public string GetDriveTrainText(DriveTrain dt, IDriveTrainService driveTrainService)
    {
        return dt.GetDriveTrainText(_productService, driveTrainService, _localeText);
    }
}
