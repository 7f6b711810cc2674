using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Base.GuidPool;
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types.ProductAdapter;

/// <summary>
/// Concrete implementation of a product as expected by PDFManager. It is preferred that you use the <see cref="ProductFactory"/>
/// to create these. A Product represents an actual product in the solution (e.g. a Connection Module, transformer, ...)
/// Holds basic PDFManager will need to obtain the product's order number.
/// </summary>
public class Product : IReadOnlyProduct
{
    private readonly IReadOnlyGraph _solutionGraph;

    /// <summary>
    /// Gets the device id of the respective product
    /// </summary>
    public string DeviceId { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="Product"/> class.
    /// </summary>
    /// <param name="deviceId">The device id.</param>
    /// <param name="graph">The current solution graph.</param>
    public Product(string deviceId, IReadOnlyGraph graph)
    {
        // An empty id is rejected as well as null, since no device could be looked up with it.
        if (string.IsNullOrEmpty(deviceId))
            throw new ArgumentException("A product needs a device ID");
        _solutionGraph = graph ?? throw new ArgumentNullException(nameof(graph));
        DeviceId = deviceId;
    }

    /// <summary>
    /// Tries to retrieve the product's order number from the product itself (meaning, if the device holds an article
    /// on its own, rather then having articles on some container)
    /// </summary>
    /// <returns>Both strings are empty in case of an error.</returns>
    public (string orderNumber, string shortOptions) GetProductOrderNumber()
    {
        string result = string.Empty, shortOptionsString = string.Empty;
        IReadOnlyDevice? device = _solutionGraph.GetDevice(DeviceId);
        if (device is not null)
        {
            // Articles are read from the device itself here, not from one of its containers.
            var articles = ArticleSerializationHelper.RestoreArticles(device);
            if (articles.Count > 0)
            {
                // Take the first known article
                // The known article is the primary product; the restored articles are primary or additional ones.
                var article = articles.FirstOrDefault(x => x.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct);
                if (!string.IsNullOrEmpty(article?.OrderNumber))
                {
                    // The order number is returned without the short options; these come back
                    // separately in the second value.
                    result = article.OrderNumberWithoutShortOptions;
                    shortOptionsString = article.ShortOptions;
                }
            }
        }

        return (result, shortOptionsString);
    }

    /// <summary>
    /// Tries to retrieve the product's order number from a certain container
    /// </summary>
    /// <returns>Both strings are empty in case of an error.</returns>
    public (string orderNumber, string shortOptions) GetProductOrderNumber(string articleContainerType)
    {
        string result = string.Empty, shortOptionsString = string.Empty;
        IReadOnlyDevice? device = _solutionGraph?.GetDevice(DeviceId);
        if (device is null)
            return (string.Empty, string.Empty);

        // Only the first container of the requested type is used; the type string is matched
        // case-sensitively.
        IReadOnlyArticleContainer? desiredContainer = device.GetContainers()?.FirstOrDefault(c => c.ContainerType.Equals(articleContainerType));

        // In the case of an MMO. In the MotorModule device itself, we don't have any articles, they are stored at the device
        // connected per LC (DoubleMotorModuleConnection).
        if (string.Equals(device.DeviceType.DeviceTypeId, Guids4Plugin.MotorModuleDeviceTypeId.ToString()) &&
            desiredContainer?.GetArticles()?.Any() is null or false)
        {
            // Find the other device connected to this one
            var target = device.GetLogicalConnections(
                LogicalConnectionGuids.DoubleMotorModuleConnection)?.FirstOrDefault()?.Target
                ?.Id;
            // A missing connection or target leaves the container null, so the method then returns
            // two empty strings.
            IReadOnlyDevice? otherDevice = !string.IsNullOrEmpty(target) ? _solutionGraph?.GetDevice(target) : null;
            desiredContainer = otherDevice?.GetContainers()?.FirstOrDefault(c => c.ContainerType.Equals(articleContainerType));
        }

        if (desiredContainer is null)
            return (string.Empty, string.Empty);

        List<Shared.Common.DomainModel.Commons.ArticleWithQuantity> articles = ArticleSerializationHelper.RestoreArticlesInArticleContainer(desiredContainer).ToList();
        if (articles.Any())
        {
            // The type check uses the original device, not the connected one, even when the
            // articles came from the connected device.
            if (string.Equals(device.DeviceType.DeviceTypeId, Guids4Plugin.AlienMotorDeviceTypeId.ToString()))
            {
                // For an alien motor the short options stay empty and the full order number, short
                // options included, is returned.
                result = GetAlienMotorOrderNumber(articles, device);
            }
            else
            {
                Shared.Common.DomainModel.Commons.ArticleWithQuantity article = articles.FirstOrDefault(x => x.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct);
                if (!string.IsNullOrEmpty(article?.OrderNumber))
                {
                    result = article.OrderNumberWithoutShortOptions;
                    shortOptionsString = article.ShortOptions;
                }
            }
        }

        return (result, shortOptionsString);
    }

    /// <summary>
    /// Gets the actual AO number of the AlienMotor that is to be shown in the CC. It will be the known one, if present,
    /// and otherwise the unknown one. This method will return the empty string if the AlienMotor does not have either.
    /// </summary>
    private static string GetAlienMotorOrderNumber(IReadOnlyList<Shared.Common.DomainModel.Commons.ArticleWithQuantity> articles,
        IReadOnlyDevice device)
    {
        var knownArticle = articles.FirstOrDefault(x => x.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct);
        if (!string.IsNullOrEmpty(knownArticle?.OrderNumber))
            return knownArticle.OrderNumber;
        // The device type was already checked by the only caller, so this check always passes for
        // calls from within this class.
        if (string.Equals(device.DeviceType.DeviceTypeId, Guids4Plugin.AlienMotorDeviceTypeId.ToString()))
        {
            // The unknown article is only a fallback used when no known article carries an order
            // number.
            var unknownArticle = articles.FirstOrDefault(x => x.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.AdditionalProduct);
            if (!string.IsNullOrEmpty(unknownArticle?.OrderNumber))
                return unknownArticle.OrderNumber;
        }

        return string.Empty;
    }
}
