/*
 * Pole and frequency combinations numbered 0 to 29 without gaps. Each name starts with an
 * underscore because an identifier cannot begin with a digit. Each DbString text drops that
 * underscore and the Hz; for example, _4P50Hz is tagged 4P50.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MotorPolesSpeedDb
{
    [DbString("2P50")] _2P50Hz = 0,
    [DbString("4P50")] _4P50Hz = 1,
    [DbString("6P50")] _6P50Hz = 2,
    [DbString("8P50")] _8P50Hz = 3,
    [DbString("2P87")] _2P87Hz = 4,
    [DbString("4P87")] _4P87Hz = 5,
    [DbString("6P87")] _6P87Hz = 6,
    [DbString("8P87")] _8P87Hz = 7,
    /// <summary>
    /// From here through 21, members carry a second P part: _2P60HzP60 is tagged 2P60P60 and
    /// _2P60HzP50 is tagged 2P60P50, differing only in the last part.
    /// </summary>
    [DbString("2P60P60")] _2P60HzP60 = 8,
    [DbString("4P60P60")] _4P60HzP60 = 9,
    [DbString("6P60P60")] _6P60HzP60 = 10,
    [DbString("8P60P60")] _8P60HzP60 = 11,
    [DbString("2P60P50")] _2P60HzP50 = 12,
    [DbString("4P60P50")] _4P60HzP50 = 13,
    [DbString("6P60P50")] _6P60HzP50 = 14,
    [DbString("8P60P50")] _8P60HzP50 = 15,
    [DbString("4P104P104")] _4P104HzP104 = 16,
    [DbString("6P104P104")] _6P104HzP104 = 17,
    [DbString("8P104P104")] _8P104HzP104 = 18,
    [DbString("4P104P87")] _4P104HzP87 = 19,
    [DbString("6P104P87")] _6P104HzP87 = 20,
    [DbString("8P104P87")] _8P104HzP87 = 21,
    [DbString("6P75")] _6P75Hz = 22,
    [DbString("6P150")] _6P150Hz = 23,
    [DbString("8P100")] _8P100Hz = 24,
    [DbString("8P200")] _8P200Hz = 25,
    [DbString("6P90")] _6P90Hz = 26,
    [DbString("6P180")] _6P180Hz = 27,
    [DbString("8P120")] _8P120Hz = 28,
    [DbString("8P240")] _8P240Hz = 29
}
