/*
 * Fixes three ranges at 0 to 2. Each text holds only the digits after "_1_", so _1_87 is 2 but is
 * tagged "87".
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    public enum SpeedRangeDb
    {
        [DbString("5")]
        _1_5 = 0,
        [DbString("10")]
        _1_10 = 1,
        [DbString("87")]
        _1_87 = 2
    }
}
