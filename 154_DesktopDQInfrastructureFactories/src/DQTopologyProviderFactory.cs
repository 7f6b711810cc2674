/*
 * Top of the DRIVE-CLiQ factory chain: builds a complete TopologyProvider for a device. It creates
 * the arrangement info once and hands that same instance to the endpoint, connection and
 * validation factories, then adds the availability provider. Each sub-factory looks up the
 * device's adapter again on its own. A device with no adapter, or whose adapter reports no
 * topology, yields null before any sub-factory runs.
 */
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Interfaces.Database;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class DQTopologyProviderFactory : IDQTopologyProviderFactory
{
    private readonly IReadOnlyProject _project;

    private readonly IDQTopologyValidationProviderFactory _topologyValidationProviderFactory;

    private readonly IDQEndpointProviderFactory _endpointProviderFactory;

    private readonly IDQConnectionProviderFactory _connectionProviderFactory;

    private readonly IDQTopologyAvailabilityProviderFactory _topologyAvailabilityProviderFactory;

    private readonly IDQArrangementInfoProviderFactory _arrangementInfoProviderFactory;

    public DQTopologyProviderFactory(IReadOnlyProject project, IDQTopologyValidationProviderFactory topologyValidationProviderFactory, IDQEndpointProviderFactory endpointProviderFactory, IDQConnectionProviderFactory connectionProviderFactory, IDQTopologyAvailabilityProviderFactory topologyAvailabilityProviderFactory, IDQArrangementInfoProviderFactory arrangementInfoProviderFactory)
    {
        _project = project;
        _topologyValidationProviderFactory = topologyValidationProviderFactory;
        _endpointProviderFactory = endpointProviderFactory;
        _connectionProviderFactory = connectionProviderFactory;
        _topologyAvailabilityProviderFactory = topologyAvailabilityProviderFactory;
        _arrangementInfoProviderFactory = arrangementInfoProviderFactory;
    }

    public ITopologyProvider? Create(string deviceId)
    {
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(deviceId);
        // Unlike the other factories in this chain, this one also rejects an adapter that has no
        // topology.
        if (driveCliqAdapter == null || !driveCliqAdapter.HasTopology())
        {
            return null;
        }

        // Built once and shared, so that endpoints, connections and validation all work from the
        // same arrangement. For topologies other than multi-axis it is null, and each consumer
        // receives null.
        IDQArrangementInfoProvider arrangementInfoProvider = _arrangementInfoProviderFactory.Create(deviceId);
        IEndpointProvider endpointProvider = _endpointProviderFactory.Create(deviceId, arrangementInfoProvider);
        IConnectionProvider connectionProvider = _connectionProviderFactory.Create(deviceId, arrangementInfoProvider);
        ITopologyValidationProvider topologyValidationProvider = _topologyValidationProviderFactory.Create(arrangementInfoProvider);
        // Availability takes no arrangement info; it depends only on the device's topology type.
        ITopologyAvailabilityProviderForDQ topologyAvailabilityProvider = _topologyAvailabilityProviderFactory.Create(deviceId);
        return new TopologyProvider(endpointProvider, connectionProvider, topologyValidationProvider, topologyAvailabilityProvider);
    }
}
