using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.TopologyGeneration;

/// <summary>
/// Connects one endpoint into the topology being generated (a strategy per kind of endpoint).
/// </summary>
public interface IConnectorStrategy
{
    void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState);
}
