/*
 * Same letters and numbers as FreqConvConfigurationDb (E 0, M 1, S 2, D 3), under other member
 * names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum FreqConvInstallationDb
{
    [DbString("E")] BuiltIn = 0,
    [DbString("M")] MotorIntegrated = 1,
    [DbString("S")] Cabinet = 2,
    [DbString("D")] Decentralized = 3
}
