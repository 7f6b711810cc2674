/*
 * Current calculation method choice; DbString texts match member names exactly.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum CurrentCalculationMethodDb
{
    [DbString("Algorithm")] Algorithm,
    [DbString("CurrentMap")] CurrentMap
}
