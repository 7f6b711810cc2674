/*
 * Descriptive data for a gearbox adapter: order number, short options, text adapter id and type,
 * all of which are optional.
 */
namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxAdapterGeneralDb
    {
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }

        public string? AdapterId { get; set; }
        public string? Type { get; set; }
    }
}
