/*
 * Creates the endpoint provider for a device's DRIVE-CLiQ topology. A multi-axis topology takes
 * its endpoints from the control unit endpoint factory, and any other topology takes them from the
 * axis endpoint factory. Both are keyed by the adapter's own id rather than the requested device
 * id. The chosen endpoints go into an EndpointProvider together with the injected completers, the
 * filter and arranger factories, and the caller's arrangement info.
 */
using Shared.Common.DomainServices.Commons;
using Shared.DQ.Infrastructure.Factories.Interfaces.EndpointFactories;
using Shared.DQ.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.DQ.DomainServices.Providers;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class DQEndpointProviderFactory : IDQEndpointProviderFactory
{
    private readonly IReadOnlyProject _project;

    /// <summary>
    /// Every registered completer is handed on as one sequence, and the same enumerable goes to
    /// every device's provider.
    /// </summary>
    private readonly IEnumerable<IDriveCliqEndpointCompleter> _completers;

    private readonly IEndpointFilterFactory _filterFactory;

    private readonly IEndpointArrangerFactory _arrangerFactory;

    private readonly IControlUnitEndpointFactory _controlUnitEndpointFactory;

    private readonly IAxisEndpointFactory _axisEndpointFactory;

    public DQEndpointProviderFactory(IReadOnlyProject project, IEnumerable<IDriveCliqEndpointCompleter> completers, IEndpointFilterFactory filterFactory, IEndpointArrangerFactory arrangerFactory, IControlUnitEndpointFactory controlUnitEndpointFactory, IAxisEndpointFactory axisEndpointFactory)
    {
        _project = project;
        _completers = completers;
        _filterFactory = filterFactory;
        _arrangerFactory = arrangerFactory;
        _controlUnitEndpointFactory = controlUnitEndpointFactory;
        _axisEndpointFactory = axisEndpointFactory;
    }

    public IEndpointProvider? Create(string deviceId, IDQArrangementInfoProvider? arrangementInfoProvider)
    {
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(deviceId);
        if (driveCliqAdapter == null)
        {
            return null;
        }

        // The arrangement info may be null for topologies that are not multi-axis; it is passed
        // through unchanged.
        return new EndpointProvider((driveCliqAdapter.TopologyType == TopologyType.MultiAxis) ? _controlUnitEndpointFactory.Create(driveCliqAdapter.Id) : _axisEndpointFactory.Create(driveCliqAdapter.Id), _completers, _filterFactory, _arrangerFactory, arrangementInfoProvider);
    }
}
