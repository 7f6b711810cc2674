/*
 * Describes one voltage protection module. Unlike the other entities here, its OrderNumber is
 * nullable, and RatedCurrent is the only non-nullable value besides Id.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class VoltageProtectionModuleDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }
        public string? SeriesName { get; set; }
        public string? Name { get; set; }
        public string? ProductDescription { get; set; }
        public double RatedCurrent { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? Depth { get; set; }
    }
}
