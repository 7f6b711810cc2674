/*
 * Describes one DriveCliq accessory entry with an integer Id, identified by order number plus
 * optional short options. Its Type governs which of the nullable connector properties are expected
 * to be filled.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Cables;

public class DriveCliqAccessoryDb : IAutoGenerateId
{
    public int Id { get; set; }

    /// <summary>
    /// Required strings are initialized with null!, so they are non-null only after a value is
    /// assigned or loaded.
    /// </summary>
    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string Description { get; set; } = null!;
    public DriveCliqAccessoryTypeDb Type { get; set; }

    // Not for "Type == Cover"
    public DriveCliqConnectorDb? ModuleEndConnector { get; set; }

    // Not for "Type == Cover"
    public DriveCliqConnectorDb? MotorEndConnector { get; set; }

    // Only for "Type == Cover"
    public DriveCliqCableTypeDb? CompatibleConnector { get; set; }
}
