/*
 * Builds DriveCliq printing data sources per device. The factory holds the shared services and,
 * for each requested device, looks up that device's DriveCliq adapter in the project. It passes
 * that adapter with the services to a new DriveCliqDataSource, whose GetPrintingData then runs the
 * topology query.
 */
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.DQ.Infrastructure.Factories.Interfaces;
using Cyravex.Plugin;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.Infrastructure.Printing;

public sealed class DriveCliqDataSourceFactory : IDriveCliqDataSourceFactory
{
	private readonly IReadOnlyProject _project;

	private readonly IFormatHelper _formatHelper;

	private readonly IDqTopologyImageCreator _topologyImageCreator;

	private readonly IDqConnectionsTableCreator _connectionsTableCreator;

	private readonly ISS_GetDriveCliqTopology _getTopology;

	private readonly IDQTopologyProviderFactory _topologyProviderFactory;

	public DriveCliqDataSourceFactory(IReadOnlyProject project, IFormatHelper formatHelper, IDqTopologyImageCreator topologyImageCreator, IDqConnectionsTableCreator connectionsTableCreator, ISS_GetDriveCliqTopology getTopology, IDQTopologyProviderFactory topologyProviderFactory)
	{
		_project = project;
		_formatHelper = formatHelper;
		_topologyImageCreator = topologyImageCreator;
		_connectionsTableCreator = connectionsTableCreator;
		_getTopology = getTopology;
		_topologyProviderFactory = topologyProviderFactory;
	}

	public IDriveCliqDataSource GetDriveCliqDataSource(IReadOnlyAccessor device)
	{
		// A null device reaches the project lookup as a null Id rather than failing here. The
		// adapter is resolved now, so the returned source stays bound to it. Each call returns a
		// separate source sharing the same service instances.
		return new DriveCliqDataSource(_project.GetDriveCliqAdapter(device?.Id), _formatHelper, _topologyImageCreator, _connectionsTableCreator, _getTopology, _topologyProviderFactory);
	}
}
