/*
 * Wall and motor mounting, 0 and 1, tagged WM and MM.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum InverterMountingDb
{
    [DbString("WM")] WallMounted = 0,
    [DbString("MM")] MotorMounted = 1
}
