/*
 * Two installation forms, IMB5 0 and IMB14 1, with texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum GearboxPlanetaryInstallationDb
{
    [DbString("IMB5")] IMB5 = 0,
    [DbString("IMB14")] IMB14 = 1
}
