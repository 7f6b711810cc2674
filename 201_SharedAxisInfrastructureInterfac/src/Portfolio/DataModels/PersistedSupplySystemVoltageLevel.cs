/*
 * Stored supply voltage level: LowVoltage is 0, ExtraLowVoltage is 1.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedSupplySystemVoltageLevel
{
    LowVoltage,
    ExtraLowVoltage
}
