/*
 * Maps a module identifier string to an order number; both are required strings, and each row has
 * an integer Id.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Cables;

public class DriveCliqMappingDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string ModuleId { get; set; } = null!;

    public string OrderNumber { get; set; } = null!;
}
