/*
 * Maps a converter order number and short options to a CuInternalId; every property except Id is
 * init-only, so it is fixed once the object is constructed.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public sealed class CuConverterCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string? ConverterOrderNumber { get; init; }
    public string? ConverterShortOptions { get; init; }
    public int CuInternalId { get; init; }
}
