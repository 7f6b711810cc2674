/*
 * Two speeds, Megabit 0 and Gigabit 1, with DbString texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum DriveCliqSpeedDb
{
    [DbString("Megabit")] Megabit = 0,
    [DbString("Gigabit")] Gigabit = 1
}
