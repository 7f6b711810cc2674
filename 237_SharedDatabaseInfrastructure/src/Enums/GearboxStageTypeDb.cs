/*
 * Stage types Planetary 0 and Crown 1, with texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum GearboxStageTypeDb
{
    [DbString("Planetary")] Planetary = 0,
    [DbString("Crown")] Crown = 1
}
