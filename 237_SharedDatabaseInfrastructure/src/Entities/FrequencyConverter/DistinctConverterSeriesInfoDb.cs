/*
 * Maps a series name and SeriesId to an optional ProductId, which stays null when no product is
 * linked.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class DistinctConverterSeriesInfoDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string SeriesName { get; set; } = null!;
    public int SeriesId { get; set; }
    public int? ProductId { get; set; }
}
