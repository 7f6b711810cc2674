/*
 * Three handling choices without DbString texts; implicit values 0, 1 and 2 by position.
 */
namespace Shared.Database.Infrastructure.Enums;

public enum CurrentCalculationHandlingDb
{
    NoLimitation,
    CalculateButRestrictedUse,
    NoCalculation
}
