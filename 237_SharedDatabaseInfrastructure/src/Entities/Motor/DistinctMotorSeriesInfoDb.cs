/*
 * Holds one series name and its numeric series id, plus an Id of its own.
 */
namespace Shared.Database.Infrastructure.Entities.Motor;

public class DistinctMotorSeriesInfoDb : IAutoGenerateId
{
    public int Id { get; set; }

    public string SeriesName { get; set; }

    public int SeriesId { get; set; }
}
