/*
 * Holds one cooling method option for a motor series: SeriesId ties the row to a series, and the
 * row stores one available value and a default value.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    /// <summary>
    /// Represents a motor cooling method entity.
    /// </summary>
    public class MotorCoolingMethodsDb
    {
        public int Id { get; set; }
        public int SeriesId { get; set; }
        public MotorCoolingMethodDb AvailableValue { get; set; }
        public MotorCoolingMethodDb DefaultValue { get; set; }
    }
}
