/*
 * Adds an Id, a motor frequency, and available and default MotorVoltageConnectionDb values to
 * SupplySystemFlagsDb.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor;

public class MotorVoltagesConnectionsDb : SupplySystemFlagsDb
{
    public int Id { get; set; }
    public int MotorFrequency { get; set; }

    public MotorVoltageConnectionDb AvailableValue { get; set; }
    public MotorVoltageConnectionDb DefaultValue { get; set; }
}
