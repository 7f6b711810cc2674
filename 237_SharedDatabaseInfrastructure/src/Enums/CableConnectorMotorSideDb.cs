/*
 * Star or Delta choice for the cable connector motor side, with upper-case DbString texts.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum CableConnectorMotorSideDb
{
    [DbString("STAR")] Star,
    [DbString("DELTA")] Delta
}
