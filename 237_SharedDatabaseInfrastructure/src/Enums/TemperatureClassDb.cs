/*
 * Gives each class the number in its name, so casting 155 yields Class155; no member has a
 * DbString tag.
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum TemperatureClassDb
    {
        Class130 = 130,
        Class155 = 155,
        Class180 = 180
    }
}
