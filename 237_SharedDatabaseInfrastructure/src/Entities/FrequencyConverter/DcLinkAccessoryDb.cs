/*
 * Catalog record for a DC link accessory keyed by order number and short options, with a series
 * name, a description, an optional current capacity and optional dimensions.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class DcLinkAccessoryDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public string SeriesName { get; set; }
    public int? CurrentCarryingCapacity { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
    public string Description { get; set; }
}
