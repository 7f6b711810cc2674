/*
 * Join row that pairs EndpointId with the Endpoint navigation and PortId with the Port navigation,
 * so one row ties one endpoint to one port.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Cables;

public sealed class DriveCliqEndpointPortDb
{
    public int EndpointId { get; set; }
    public DriveCliqEndpointDb Endpoint { get; set; } = null!;
    public DriveCliqPortIdDb PortId { get; set; }
    public DriveCliqPortDb Port { get; set; } = null!;
}
