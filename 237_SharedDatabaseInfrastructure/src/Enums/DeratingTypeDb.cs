/*
 * Derating choice whose DbString texts 0 and 1 match the enum values.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum DeratingTypeDb
{
    [DbString("0")] Shrinking,
    [DbString("1")] Clipping
}
