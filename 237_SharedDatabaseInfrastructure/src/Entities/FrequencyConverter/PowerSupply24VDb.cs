/*
 * Describes one 24 V power supply: order number, series, losses, current capacities, rated output
 * current, optional dimensions and a 2D ambient-condition derating curve.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class PowerSupply24VDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public int SeriesId { get; set; }
        public string SeriesName { get; set; } = null!;
        public string? ProductDescription { get; set; }
        public double PowerLoss { get; set; }
        /// <summary>
        /// FromDcLink is an int, not a bool, and nothing shown limits it to 0 or 1.
        /// </summary>
        public int FromDcLink { get; set; }
        public int DcLinkCurrentCarryingCapacity { get; set; }
        public int CurrentCarryingCapacity24V { get; set; }
        public int RatedOutputCurrent { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? Depth { get; set; }
        /// <summary>
        /// The default! initializer leaves this curve null until it is assigned.
        /// </summary>
        public CurveDataDb<CurvePoint2DDb> AmbientConditionFactorCurrent { get; set; } = default!;
    }
}
