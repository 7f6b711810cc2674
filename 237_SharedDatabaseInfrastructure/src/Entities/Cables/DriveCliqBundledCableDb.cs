/*
 * Links a bundle entry, identified by its own order number and short options, to one
 * DriveCliqCableDb. It also repeats that cable's order number and short options next to the
 * BundledCable navigation.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Cables;

public class DriveCliqBundledCableDb : IAutoGenerateId
{
    public int Id { get; set; }

    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string BundledCableOrderNumber { get; set; } = null!;
    public string? BundledCableShortOptions { get; set; }

    public DriveCliqCableDb BundledCable { get; set; } = null!;
}
