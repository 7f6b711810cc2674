/*
 * Dimensioning choice; DbString texts contain spaces, e.g. "Speed range" for SpeedRange.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum DimensioningApproachDb
{
    [DbString("Speed range")] SpeedRange,
    [DbString("Corner frequency")] CornerFrequency
}
