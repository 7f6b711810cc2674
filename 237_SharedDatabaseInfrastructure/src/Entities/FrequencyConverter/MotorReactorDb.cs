/*
 * Describes one motor reactor by order number, series name and rated current, with optional short
 * options and dimensions; RatedCurrent reads 0 when unset.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class MotorReactorDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public string SeriesName { get; set; } = null!;
        public double RatedCurrent { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? Depth { get; set; }
    }
}
