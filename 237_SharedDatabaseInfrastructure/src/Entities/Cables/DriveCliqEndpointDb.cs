/*
 * Describes a DriveCliq endpoint device variant, selected by order number with included and
 * excluded short options. It also carries an optional construction type and a cabinet-internal
 * flag, and reaches its ports through the EndpointPorts join collection.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Cables;

public sealed class DriveCliqEndpointDb : IAutoGenerateId
{
    public int Id { get; set; }

    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string? ShortOptionsExcl { get; set; }
    public DriveCliqEndpointDeviceDb EndpointDevice { get; set; }
    public TypeOfConstructionDb? TypeOfConstruction { get; set; }
    public bool IsCabinetInternal { get; set; }

    public ICollection<DriveCliqEndpointPortDb> EndpointPorts { get; set; } = null!; // May be empty
}
