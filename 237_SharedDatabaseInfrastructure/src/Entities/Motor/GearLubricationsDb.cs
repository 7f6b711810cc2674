/*
 * Holds one lubricant option for a gear series: SeriesId ties the row to a series, and the row
 * stores one available value and a default value.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    /// <summary>
    /// Represents a gear lubrication entity.
    /// </summary>
    public class GearLubricationsDb
    {
        public int Id { get; set; }
        public int SeriesId { get; set; }
        public LubricantTypeDb AvailableValue { get; set; }
        public LubricantTypeDb DefaultValue { get; set; }
    }
}
