/*
 * Holds the identifying and mechanical data of one converter: order number, series, construction,
 * frame size, cooling, configuration, axis and parallel counts, and dimensions. Enum-typed fields
 * hold the enum value 0 when they are never set.
 */
using Shared.Database.Infrastructure.Entities;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class FreqConvGeneralDb
    {
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        /// <summary>
        /// Series, SeriesId and SeriesDescription are kept side by side, and nothing here ties them
        /// together, so they must be set consistently.
        /// </summary>
        public string Series { get; set; } = null!;
        public int SeriesId { get; set; }
        public string SeriesDescription { get; set; } = null!;
        public TypeOfConstructionDb TypeOfConstruction { get; set; }
        public string FrameSize { get; set; } = null!;
        public FreqConvCoolingMethodDb CoolingMethod { get; set; }
        public FreqConvConfigurationDb Configuration { get; set; }
        public bool CompactDeviceWithConverter { get; set; }
        public double PulseFrequencyFactorySetting { get; set; }
        public double? PowerDeratingFactor { get; set; }
        public int NumberOfAxes { get; set; }
        public int IpProtection { get; set; }
        public int IgbtType { get; set; }
        /// <summary>
        /// NumberInParallel is a plain int, so it reads 0 rather than 1 when not set.
        /// </summary>
        public int NumberInParallel { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? Depth { get; set; }
    }
}
