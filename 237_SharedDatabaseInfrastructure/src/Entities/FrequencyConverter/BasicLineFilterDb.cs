/*
 * Catalog record for a basic line filter, keyed by order number and short options; a null
 * dimension or PRated means the value is not recorded.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class BasicLineFilterDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public string SeriesName { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
    public double? PRated { get; set; }
}
