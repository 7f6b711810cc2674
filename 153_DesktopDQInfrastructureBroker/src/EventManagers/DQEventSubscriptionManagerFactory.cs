/*
 * Builds the composite change-subscription manager for one device's drive cliq topology. It looks
 * up the device's drive cliq adapter and branches on its topology type. For a multi-axis topology
 * it creates the multi-axis endpoint collection manager plus arrangement and availability
 * managers. For any other topology it creates only the single-axis endpoint manager. All of these
 * share the project and change observer, and none subscribes until Register is called on the
 * returned manager.
 */
namespace Desktop.DQ.Infrastructure.Broker.EventManagers;


using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DQ.Infrastructure.Broker.EventManagers.MultiAxis;
using Desktop.DQ.Infrastructure.Broker.EventManagers.SingleAxis;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

/// <inheritdoc cref="IDQEventSubscriptionManagerFactory" />
public sealed class DQEventSubscriptionManagerFactory : IDQEventSubscriptionManagerFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IChangeObserver _changeObserver;

    public DQEventSubscriptionManagerFactory(IReadOnlyProject project, IChangeObserver changeObserver)
    {
        _project = project;
        _changeObserver = changeObserver;
    }

    /// <inheritdoc />
    public IEventSubscriptionManager? CreateTopologyEventSubscriptionManager(string deviceId)
    {
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(deviceId);

        // Without an adapter there is no topology type to branch on, so callers must handle a null
        // manager.
        if (driveCliqAdapter is null)
        {
            return null;
        }

        // The topology type picks which namespace's endpoint manager is used, since both classes
        // share the same name.
        IEventSubscriptionManager endpointCollectionEventManager =
            driveCliqAdapter.TopologyType is Shared.Common.DomainModel.Commons.DriveCliq.TopologyType.MultiAxis
                ? new MultiAxis.EndpointCollectionEventManager(deviceId, _project, _changeObserver)
                : new SingleAxis.EndpointCollectionEventManager(deviceId, _project, _changeObserver);

        // Arrangement and availability tracking apply only to multi-axis nodes, so single-axis
        // devices pass null here.
        IEventSubscriptionManager? arrangementEventManager = driveCliqAdapter.TopologyType is Shared.Common.DomainModel.Commons.DriveCliq.TopologyType.MultiAxis
            ? new ArrangementEventManager(deviceId, _project, _changeObserver)
            : null;

        IEventSubscriptionManager? availabilityEventManager =
            driveCliqAdapter.TopologyType is Shared.Common.DomainModel.Commons.DriveCliq.TopologyType.MultiAxis
                ? new AvailabilityEventManager(deviceId, _project, _changeObserver)
                : null;

        // The topology manager skips null children in Register and Unregister and re-raises every
        // child's InputChanged.
        return new TopologyEventManager(
            deviceId,
            _changeObserver,
            endpointCollectionEventManager,
            arrangementEventManager,
            availabilityEventManager);
    }
}
