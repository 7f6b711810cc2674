/*
 * Builds the export object for one control electronics id from the DRIVE-CLiQ topologies of its
 * control units. Create returns null for a null or empty id, or when no usable topology is found.
 * Otherwise RequestAllTopologies creates a topology provider for each control unit id, requests
 * that topology synchronously, and yields its connections and endpoints. It skips any topology
 * flagged with a cycle error.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DQ.UI.Backend.CreateMyConfig;

public sealed class CmcExportFactory : ICmcExportFactory
{
	private readonly IProject _project;

	private readonly ISS_GetDriveCliqTopology _getTopology;

	private readonly IDQTopologyProviderFactory _topologyProviderFactory;

	public CmcExportFactory(IProject project, ISS_GetDriveCliqTopology getTopology, IDQTopologyProviderFactory topologyProviderFactor)
	{
		_project = project;
		_getTopology = getTopology;
		_topologyProviderFactory = topologyProviderFactor;
	}

	public ICmcExport Create(string controlElectronicsId)
	{
		if (string.IsNullOrEmpty(controlElectronicsId))
		{
			return null;
		}
		// ToArray runs the lazy iterator once, so every topology request happens here and the
		// length check sees the final result.
		var array = RequestAllTopologies(controlElectronicsId).ToArray();
		if (array.Length == 0)
		{
			return null;
		}
		return new CmcExport(_project, controlElectronicsId, array);
	}

	private IEnumerable<(IEnumerable<DriveCliqConnection>, IEnumerable<DriveCliqEndpoint>)> RequestAllTopologies(string controlElectronicsId)
	{
		string[] array = (from x in _project.ControlElectronics.GetControlUnits(controlElectronicsId)
			select x.Id).ToArray();
		foreach (string bcid in array)
		{
			ITopologyProvider topologyProvider = _topologyProviderFactory.Create(bcid);
			DQTopologyData topology = _getTopology.RequestSync(new GetDriveCliqTopologyInput
			{
				TopologyProvider = topologyProvider
			}).Topology;
			// A topology with a cycle is left out rather than failing the whole export; if every
			// control unit has one, Create returns null.
			if (!topology.ValidationFlags.HasCycleInTopologyError)
			{
				yield return (topology.Connections, topology.Endpoints);
			}
		}
	}
}
