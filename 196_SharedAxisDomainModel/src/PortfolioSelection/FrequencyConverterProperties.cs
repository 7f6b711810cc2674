/*
 * Plain data holder for one frequency converter series, with optional rated power bounds, optional
 * certificates text and a sort position.
 */
namespace Shared.Axis.DomainModel.PortfolioSelection
{
    public class FrequencyConverterProperties
    {
        public int SeriesId { get; set; }
        public string SeriesName { get; set; }
        /// <summary>
        /// Both power bounds are nullable, so either end may be absent.
        /// </summary>
        public double? RatedPowerMin { get; set; }
        public double? RatedPowerMax { get; set; }

        public string? Certificates { get; set; }

        public int ProductOrder { get; set; }
    }
}
