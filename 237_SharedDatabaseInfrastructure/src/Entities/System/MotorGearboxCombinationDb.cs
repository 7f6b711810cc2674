/*
 * Holds a pair of a motor series id and a gearbox series id, plus an Id of its own.
 */
namespace Shared.Database.Infrastructure.Entities.System;

public class MotorGearboxCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }

    public int MotorSeriesId { get; set; }

    public int GearboxSeriesId { get; set; }
}
