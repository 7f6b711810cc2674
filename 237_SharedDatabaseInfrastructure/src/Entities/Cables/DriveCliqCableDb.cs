/*
 * Stores one DriveCliq cable: order number, short options, connectors at the module and motor
 * ends, core and trailing flags, speed, and length data.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Cables;

public class DriveCliqCableDb : IAutoGenerateId
{
    public int Id { get; set; }

    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string Description { get; set; } = null!;
    public bool Has24VCore { get; set; }
    public bool IsTrailable { get; set; }
    public DriveCliqConnectorDb ModuleEndConnector { get; set; }
    public DriveCliqConnectorDb MotorEndConnector { get; set; }
    /// <summary>
    /// Both lengths are nullable, so a cable may carry a fixed length, a variable maximum, or
    /// neither. LengthStep is not nullable and holds a value even when no variable length is set.
    /// </summary>
    public double? FixedLength { get; set; }
    public double? VarLengthMax { get; set; }
    public DriveCliqLengthStepDb LengthStep { get; set; }
    public DriveCliqSpeedDb Speed { get; set; }
}
