/*
 * Fixes wall and motor mounting at 0 and 1, tagged with the two-letter DbString codes "WM" and
 * "MM".
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum PortfolioMountingTypeDb
    {
        [DbString("WM")]
        WallMounted = 0,
        [DbString("MM")]
        MotorMounted = 1
    }
}
