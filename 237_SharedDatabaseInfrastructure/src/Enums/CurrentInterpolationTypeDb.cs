/*
 * Interpolation choice; DbString texts match member names, values 0 and 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum CurrentInterpolationTypeDb
{
    [DbString("Linear")] Linear,
    [DbString("Quadratic")] Quadratic
}
