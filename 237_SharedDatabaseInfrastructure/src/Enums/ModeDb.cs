/*
 * Two modes, Gen2 0 and Gen3 1, with texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum ModeDb
{
    [DbString("Gen2")] Gen2 = 0,
    [DbString("Gen3")] Gen3 = 1
}
