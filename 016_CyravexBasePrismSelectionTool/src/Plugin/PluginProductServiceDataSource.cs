/*
 * Merges the article, article container and network graphics providers registered by plugins into
 * one product data source. The Add overloads only append, so providers answer in the order they
 * were added. Text and info lookups ask the providers in that order and return the first non-empty
 * text or non-null result, so an earlier provider wins. Network interfaces are instead gathered
 * from all providers.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// Lieferant des Produktdatendienstes für den modularen Aufbau.
/// </summary>
public class PluginProductServiceDataSource : IProductServiceDataSource, IPluginProductServiceDataSource
{
    #region Fields

    /// <summary>
    /// These lists are filled only by the Add overloads. With no providers, every lookup yields its
    /// default (null) result or an empty sequence.
    /// </summary>
    private readonly List<PluginArticleContainerDataProviderWrapper> _articleContainerDataProviders = new();
    private readonly List<PluginArticleDataProviderWrapper> _articleDataProviders = new();
    private readonly List<PluginNetworkGraphicsProviderWrapper> _networkGraphicsProviders = new();

    #endregion Fields

    #region Public Methods

    /// <summary>
    /// Appends without checking for duplicates, so a wrapper added twice contributes its network
    /// interfaces twice.
    /// </summary>
    public void Add(IEnumerable<PluginArticleDataProviderWrapper> articleDataProviders)
        => _articleDataProviders.AddRange(articleDataProviders);

    public void Add(IEnumerable<PluginArticleContainerDataProviderWrapper> articleContainerDataProviders)
        => _articleContainerDataProviders.AddRange(articleContainerDataProviders);

    public void Add(IEnumerable<PluginNetworkGraphicsProviderWrapper> networkGraphicsProviders)
        => _networkGraphicsProviders.AddRange(networkGraphicsProviders);

    /// <summary>
    /// Select is lazy, so providers after the first one that returns a non-empty text are never
    /// called. If every provider returns null or empty, the result is null.
    /// </summary>
    public string GetSiemensMallAvailabilityText(string mlfb,
                                                 System.Globalization.CultureInfo culture)
        => _articleDataProviders.Select(dataProvider => dataProvider.GetSiemensMallAvailabilityText(mlfb, culture))
                                .FirstOrDefault(text => !string.IsNullOrEmpty(text));

    public string GetArticleText(string mlfb,
                                 System.Globalization.CultureInfo culture)
        => _articleDataProviders.Select(dataProvider => dataProvider.GetArticleText(mlfb, culture))
                                .FirstOrDefault(text => !string.IsNullOrEmpty(text));

    public string GetArticleTextShort(string mlfb,
                                      System.Globalization.CultureInfo culture)
        => _articleDataProviders.Select(dataProvider => dataProvider.GetArticleTextShort(mlfb, culture))
                                .FirstOrDefault(text => !string.IsNullOrEmpty(text));

    public string GetUrl(string mlfb)
        => _articleDataProviders.Select(dataProvider => dataProvider.GetArticleUrl(mlfb))
                                .FirstOrDefault(url => !string.IsNullOrEmpty(url));

    public MakerInfo? GetMakerInfo(string mlfb)
        => _articleDataProviders.Select(dataProvider => dataProvider.GetMakerInfo(mlfb))
                                .FirstOrDefault(info => info is not null);

    public string GetArticleContainterText(ArticleContainer articleContainer,
                                           System.Globalization.CultureInfo culture)
        => _articleContainerDataProviders.Select(dataProvider => dataProvider.GetArticleContainerText(articleContainer, culture))
                                         .FirstOrDefault(text => !string.IsNullOrEmpty(text));

    /// <summary>
    /// Concatenates the interfaces of every provider and converts each plugin network type to its
    /// internal id. The sequence is lazy, so the providers are asked again each time it is
    /// enumerated.
    /// </summary>
    public IEnumerable<NetworkInterface> GetNetworkInterfaces(string mlfb)
        => _articleDataProviders.SelectMany(provider => provider.GetNetworkInfos(mlfb))
                                .Select(info => new NetworkInterface(info.Name, info.Network.GetId()));

    public PluginNetworkGraphicsInfo? GetNetworkGraphic(Device device)
        => _networkGraphicsProviders.Select(provider => provider.GetNetworkGraphics(device))
                                    .FirstOrDefault(graphic => graphic is not null);

    #endregion Public Methods
}
