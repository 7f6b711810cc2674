/*
 * Temperature states, tagged C for Cold 0 and W for Warm 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MotorTemperatureColdWarmDb
{
    [DbString("C")] Cold = 0,
    [DbString("W")] Warm = 1
}
