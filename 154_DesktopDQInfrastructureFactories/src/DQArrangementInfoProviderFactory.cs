/*
 * Builds the arrangement-info provider for a device's DRIVE-CLiQ topology. Only a multi-axis
 * topology yields one: a MultiAxisArrangementInfoProvider built from a new DC link provider and a
 * terminal module provider for the same device. A device without an adapter, or with any other
 * topology, gives null, and the downstream factories accept that null as a nullable argument.
 */
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.DomainServices.Providers;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Desktop.DQ.Infrastructure.Factories;

public sealed class DQArrangementInfoProviderFactory : IDQArrangementInfoProviderFactory
{
    private readonly IReadOnlyProject _project;

    private readonly IDcLinkProviderForDQFactory _dcLinkProviderFactory;

    private readonly ITerminalModuleProviderForDQFactory _tmProviderFactory;

    public DQArrangementInfoProviderFactory(IReadOnlyProject project, IDcLinkProviderForDQFactory dcLinkProviderFactory, ITerminalModuleProviderForDQFactory tmProviderFactory)
    {
        _project = project;
        _dcLinkProviderFactory = dcLinkProviderFactory;
        _tmProviderFactory = tmProviderFactory;
    }

    public IDQArrangementInfoProvider? Create(string deviceId)
    {
        IReadOnlyDriveCliqAdapter? driveCliqAdapter = _project.GetDriveCliqAdapter(deviceId);
        if (driveCliqAdapter == null)
        {
            return null;
        }

        // Single-axis and every other non-multi-axis topology return null rather than a provider,
        // so callers must read null as "no arrangement info", not as an error.
        return (driveCliqAdapter.TopologyType == TopologyType.MultiAxis) ? new MultiAxisArrangementInfoProvider(_dcLinkProviderFactory.CreateDcLinkProviderForDQ(), _tmProviderFactory.CreateTerminalModuleProviderForDQ(deviceId)) : null;
    }
}
