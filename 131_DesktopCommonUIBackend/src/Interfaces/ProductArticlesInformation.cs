using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.UI.Backend.Interfaces;

/// <summary>
/// What a product articles view shows: the product family, the drive train network id (empty when
/// the product is not part of a drive train) and the articles of the product.
/// </summary>
public class ProductArticlesInformation
{
    public ProductArticlesInformation(string productFamily, string driveTrainNetworkId, params ArticleInformation[] articleInformations)
    {
        ProductFamily = productFamily;
        DriveTrainNetworkId = driveTrainNetworkId;
        ArticleInformations = articleInformations ?? new ArticleInformation[0];
    }

    public string ProductFamily { get; }

    public string DriveTrainNetworkId { get; }

    public IReadOnlyList<ArticleInformation> ArticleInformations { get; }

    /// <summary>
    /// The article lines of all entries, one per line, without leading or trailing line breaks;
    /// empty when there are no articles.
    /// </summary>
    public string ProductNumbers => string.Join("\n", ArticleInformations
        .Select(info => info?.Articles?.Trim('\n'))
        .Where(articles => !string.IsNullOrEmpty(articles)));
}
