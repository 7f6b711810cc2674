/*
 * Length step choices; the texts start with digits, so the member names spell out One instead.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum DriveCliqLengthStepDb
{
    [DbString("Fixed")] Fixed,
    [DbString("1Decimeter")] OneDecimeter,
    [DbString("1MeterThen5Meters")] OneMeterThen5Meters
}
