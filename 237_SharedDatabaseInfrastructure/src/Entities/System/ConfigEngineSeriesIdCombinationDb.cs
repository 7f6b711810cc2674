/*
 * Holds a pair of an engine id and a series id, plus an Id of its own.
 */
namespace Shared.Database.Infrastructure.Entities.System;

public class ConfigEngineSeriesIdCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }

    public int EngineId { get; set; }

    public int SeriesId { get; set; }
}
