using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.TopologyGeneration;

/// <summary>
/// Picks the connection strategy for an endpoint; null when the endpoint is not connected by generation.
/// </summary>
public interface IConnectorFactory
{
    IConnectorStrategy Create(DriveCliqEndpoint endpoint);
}
