/*
 * Gives, per order number and control method, a pulse frequency and the maximum output frequency
 * allowed at it. It also holds optional expert and license limits that stay null when absent.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class PulseFrequencyDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public int SeriesId { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public ControlMethodDb ControlMethod { get; set; }
        public double PulseFrequency { get; set; }
        public double MaxOutputFrequency { get; set; }
        public double? MaxOutputFrequencyExpert { get; set; }
        public double? LimitWithoutHighOutputFrequencyLicense { get; set; }
    }
}
