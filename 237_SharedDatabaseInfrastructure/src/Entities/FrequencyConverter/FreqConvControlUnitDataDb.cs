/*
 * Holds encoder-count limits for one control unit and whether DriveCliqEncoderAllowed is set,
 * keyed by order number; it declares no Id.
 */
using Shared.Database.Infrastructure.Entities;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class FreqConvControlUnitDataDb
    {
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// These counts are non-nullable ints, so an unset limit reads as 0.
        /// </summary>
        public int MaxEncoderCount { get; set; }
        public int MaxEncoderCountForDQ { get; set; }
        public int MaxEncoderCountPerAxis { get; set; }
        public bool DriveCliqEncoderAllowed { get; set; }
    }
}
