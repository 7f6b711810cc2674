/*
 * Describes one line reactor by order number and series name, with optional short options,
 * dimensions and a free-text comment.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class LineReactorDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public string SeriesName { get; set; } = null!;
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? Depth { get; set; }
        public string? Comment { get; set; }
    }
}
