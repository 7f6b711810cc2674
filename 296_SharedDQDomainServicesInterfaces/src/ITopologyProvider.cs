using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Provides the DRIVE-CLiQ topology (endpoints, connections, validation) of a device.
/// </summary>
public interface ITopologyProvider : ITopologyProviderForGraph, ICloneable<ITopologyProvider>
{
    DQTopologyData ProvideTopology(bool runValidation, CancellationToken cancelToken);
}
