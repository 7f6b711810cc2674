/*
 * Star or Delta with single-letter DbString texts S and D, unlike CableConnectorMotorSideDb.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum ConnectionTypeDb
{
    [DbString("S")] Star,
    [DbString("D")] Delta
}
