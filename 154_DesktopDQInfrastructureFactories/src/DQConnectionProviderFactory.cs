/*
 * Assembles a ConnectionProvider for one device from three inputs: the connections stored on its
 * DRIVE-CLiQ adapter, the device's predefined connections, and a cable provider built with the
 * arrangement info the caller supplies. It returns null only when the project has no adapter for
 * the device.
 */
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class DQConnectionProviderFactory : IDQConnectionProviderFactory
{
    private readonly IReadOnlyProject _project;

    private readonly IPredefinedConnectionsProviderFactory _predefinedConnectionsProviderFactory;

    private readonly IDQCableProviderFactory _cableProviderFactory;

    public DQConnectionProviderFactory(IReadOnlyProject project, IPredefinedConnectionsProviderFactory predefinedConnectionsProviderFactory, IDQCableProviderFactory cableProviderFactory)
    {
        _project = project;
        _predefinedConnectionsProviderFactory = predefinedConnectionsProviderFactory;
        _cableProviderFactory = cableProviderFactory;
    }

    public IConnectionProvider? Create(string deviceId, IDQArrangementInfoProvider? arrangementInfoProvider)
    {
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(deviceId);
        if (driveCliqAdapter == null)
        {
            return null;
        }

        // A null connection list from the adapter is replaced by an empty list, so the provider is
        // always given a sequence.
        IEnumerable<DriveCliqConnection> driveCliqConnections = driveCliqAdapter.GetDriveCliqConnections() ?? new List<DriveCliqConnection>();
        IPredefinedConnectionsProvider predefinedConnectionsProvider = _predefinedConnectionsProviderFactory.Create(deviceId);
        // The caller's arrangement info is passed on instead of letting the cable factory build
        // its own, so cables and connections work from the same instance.
        ICableProvider cableProvider = _cableProviderFactory.Create(deviceId, arrangementInfoProvider);
        return new ConnectionProvider(driveCliqConnections, predefinedConnectionsProvider, cableProvider);
    }
}
