/*
 * Describes a predefined connection in which the module end and the motor end each name a module
 * id and a port. The row applies to an order number filtered by included and excluded short
 * options.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Cables;

public class PredefinedDQConnectionDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string? ShortOptionsExcl { get; set; }

    public string ModuleEndModuleId { get; set; } = null!;
    public PortDb ModuleEndPort { get; set; }

    public string MotorEndModuleId { get; set; } = null!;
    public PortDb MotorEndPort { get; set; }

    /// <summary>
    /// Optional text attached to this connection; null when the row has no message.
    /// </summary>
    public string? MessageText { get; set; }
}
