/*
 * Output types whose texts are upper-case, SHAFT and FLANGE, unlike the member names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum GearboxOutputTypeDb
{
    [DbString("SHAFT")] Shaft = 0,
    [DbString("FLANGE")] Flange = 1
}
