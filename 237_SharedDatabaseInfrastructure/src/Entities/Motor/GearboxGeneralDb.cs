/*
 * General catalogue data for a gearbox: identifiers, series, type, size index, lubricant, shaft
 * size, output type, explosion protection and site limits such as altitude and temperature.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxGeneralDb
    {
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }

        /// <summary>
        /// This text id has the same form as the GearboxId strings held by combination rows and
        /// thermal parameter rows.
        /// </summary>
        public string? GearboxId { get; set; }
        public int SeriesId { get; set; }
        public string? SeriesDescription { get; set; }
        public string? TypeShort { get; set; }
        public string? Type { get; set; }
        public GearboxTypeDb TypeId { get; set; }
        public double SizeIndex { get; set; }
        /// <summary>
        /// Lubricant, VDI flag and output type are nullable, while shaft length and diameter are
        /// plain doubles that default to 0.
        /// </summary>
        public LubricantTypeDb? LubricantType { get; set; }
        public bool? AccordingToVdiNorm { get; set; }
        public double ShaftLength { get; set; }
        public double ShaftDiameter { get; set; }
        public GearboxOutputTypeDb? OutputType { get; set; }
        public ExplosionProtectionGasDb ExplosionProtectionGas { get; set; }
        public ExplosionProtectionDustDb ExplosionProtectionDust { get; set; }
        public double? MaxAltitude { get; set; }
        public double? MaxTemperature { get; set; }
    }
}
