/*
 * Adds an Id and a pair of MotorPolesSpeedDb values, available and default, to
 * SupplySystemFlagsDb.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor;

public class MotorPolesSpeedsDb : SupplySystemFlagsDb
{
    public int Id { get; set; }
    public MotorPolesSpeedDb AvailableValue { get; set; }
    public MotorPolesSpeedDb DefaultValue { get; set; }
}
