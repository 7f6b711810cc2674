/*
 * Two bearing kinds, Sliding 0 and Rolling 1, with texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum GearboxBearingTypeDb
{
    [DbString("Sliding")] Sliding = 0,
    [DbString("Rolling")] Rolling = 1
}
