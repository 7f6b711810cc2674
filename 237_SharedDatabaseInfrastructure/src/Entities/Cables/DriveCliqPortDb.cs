/*
 * Describes one DriveCliq port whose Id is a DriveCliqPortIdDb enum value rather than an int,
 * together with its port, connector type and speed.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Cables;

public sealed class DriveCliqPortDb
{
    public DriveCliqPortIdDb Id { get; set; }
    public PortDb Port { get; set; }
    public DriveCliqConnectorDb Connector { get; set; }
    public DriveCliqSpeedDb Speed { get; set; }
}
