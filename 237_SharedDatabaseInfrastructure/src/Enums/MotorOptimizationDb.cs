/*
 * Optimization goals, tagged P for Performance 0 and E for EnergyEfficiency 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MotorOptimizationDb
{
    [DbString("P")] Performance = 0,
    [DbString("E")] EnergyEfficiency = 1
}
