/*
 * Holds one sensor module article's order data, 24 V electronics values and dimensions in a record
 * that is read-only once the constructor has set it.
 */
namespace Shared.Cable.DomainModel;

/// <summary>
/// As a record, two instances are equal only when all ten property values match, so a null
/// dimension and a zero dimension make them differ.
/// </summary>
public record SensorModule
{
    public SensorModule(CableAddArticleType type, string orderNumber, string seriesName, string productDescription, bool? has24VAdapter,
        double? electronicsCurrentConsumption24V, double? currentCarryionCapacity, double? width, double? height, double? depth)
    {
        OrderNumber = orderNumber;
        SeriesName = seriesName;
        ProductDescription = productDescription;
        Has24VAdapter = has24VAdapter;
        ElectronicsCurrentConsumption24V = electronicsCurrentConsumption24V;
        CurrentCarryionCapacity = currentCarryionCapacity;
        Width = width;
        Height = height;
        Depth = depth;
        ArticleType = type;
    }

    public CableAddArticleType ArticleType { get; }

    public string OrderNumber { get; }

    public string SeriesName { get; }

    public string ProductDescription { get; }

    /// <summary>
    /// This and the numeric properties below are nullable, so each may be left without a value.
    /// </summary>
    public bool? Has24VAdapter { get; }

    public double? ElectronicsCurrentConsumption24V { get; }

    public double? CurrentCarryionCapacity { get; }

    public double? Width { get; }

    public double? Height { get; }

    public double? Depth { get; }
}
