/*
 * DriveCliq accessory kinds with DbString texts identical to member names; implicit values 0 to 3
 * by position.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum DriveCliqAccessoryTypeDb
{
    [DbString("CabinetBushing")] CabinetBushing,
    [DbString("Coupler")] Coupler,
    [DbString("MountingFlange")] MountingFlange,
    [DbString("HighFrequencyClamp")] HighFrequencyClamp
}
