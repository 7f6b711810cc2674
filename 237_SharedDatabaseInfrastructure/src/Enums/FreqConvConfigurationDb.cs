/*
 * Configuration kinds 0 to 3, tagged with the single letters E, M, S and D.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum FreqConvConfigurationDb
{
    [DbString("E")] InstallationDevice = 0,
    [DbString("M")] MotorIntegrated = 1,
    [DbString("S")] CabinetUnit = 2,
    [DbString("D")] DistributedNotMotorIntegrated = 3
}
