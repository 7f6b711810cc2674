/*
 * Holds one energy efficiency option for a motor series: SeriesId ties the row to a series, and
 * the row stores one available value and a default value.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    /// <summary>
    /// Represents a motor energy efficiency entity.
    /// </summary>
    public class MotorEnergyEfficiencyDb
    {
        public int Id { get; set; }
        public int SeriesId { get; set; }
        public EfficiencyClassExtDb AvailableValue { get; set; }
        public EfficiencyClassExtDb DefaultValue { get; set; }
    }
}
