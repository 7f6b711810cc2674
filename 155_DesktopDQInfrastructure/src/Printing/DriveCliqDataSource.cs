/*
 * Gathers the content of a printable DriveCliq topology section for one adapter. GetPrintingData
 * builds a topology provider from the adapter's Id, runs the topology query, then hands the
 * resulting topology to the image and table creators and adds a translated title. Nothing is
 * fetched at construction, and each call queries again.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.DQ.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;

namespace Desktop.DQ.Infrastructure.Printing;

public sealed class DriveCliqDataSource : IDriveCliqDataSource
{
	private readonly IReadOnlyDriveCliqAdapter _dqAdapter;

	private readonly IFormatHelper _formatHelper;

	private readonly IDqTopologyImageCreator _topologyImageCreator;

	private readonly IDqConnectionsTableCreator _connectionsTableCreator;

	private readonly ISS_GetDriveCliqTopology _getTopology;

	private readonly IDQTopologyProviderFactory _topologyProviderFactory;

	public DriveCliqDataSource(IReadOnlyDriveCliqAdapter dqAdapter, IFormatHelper formatHelper, IDqTopologyImageCreator topologyImageCreator, IDqConnectionsTableCreator connectionsTableCreator, ISS_GetDriveCliqTopology getTopology, IDQTopologyProviderFactory topologyProviderFactory)
	{
		_dqAdapter = dqAdapter;
		_formatHelper = formatHelper;
		_topologyImageCreator = topologyImageCreator;
		_connectionsTableCreator = connectionsTableCreator;
		_getTopology = getTopology;
		_topologyProviderFactory = topologyProviderFactory;
	}

	public DQPrintingData GetPrintingData()
	{
		ISS_GetDriveCliqTopology getTopology = _getTopology;
		// A new provider is created on every call from the adapter's Id, and this object keeps no
		// topology between calls.
		GetDriveCliqTopologyInput getDriveCliqTopologyInput = new GetDriveCliqTopologyInput
		{
			TopologyProvider = _topologyProviderFactory.Create(_dqAdapter.Id)
		};
		GetDriveCliqTopologyResult getDriveCliqTopologyResult = getTopology.RequestSync(getDriveCliqTopologyInput);
		return new DQPrintingData
		{
			Title = _formatHelper.GetTranslatedText("ID_DriveCliq_Topology_Tab_Title"),
			IsTopologyImageFilled = getDriveCliqTopologyResult.Availability.IsAvailable,
			TopologyImage = _topologyImageCreator.GetTopologyImage(getDriveCliqTopologyResult.Topology),
			ConnectionsTable = _connectionsTableCreator.GetConnectionsTable(getDriveCliqTopologyResult.Topology)
		};
	}
}
