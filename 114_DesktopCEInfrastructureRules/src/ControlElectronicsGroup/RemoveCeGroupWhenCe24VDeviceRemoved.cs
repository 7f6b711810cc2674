using Desktop.CE.PlugIn.Types.ControlElectronics;

using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types.Extensions;

using Cyravex.Plugin;

using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;

using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

/// <summary>
/// The rule <see cref="RemoveCeGroupWhenCe24VDeviceRemoved"/> is triggered when a <see cref="ControlElectronics_CE24VDeviceType"/>
/// is removed from a <see cref="ControlElectronicsGroupType"/>. In this case, the group and its CPU networks are removed.
/// </summary>
public sealed class RemoveCeGroupWhenCe24VDeviceRemoved : IGraphManipulationRule
{
	/// <inheritdoc />
	public string Name => nameof(RemoveCeGroupWhenCe24VDeviceRemoved);

	/// <inheritdoc />
	public bool When(GraphChangeSet? changeSet)
	{
		if (changeSet is null)
		{
			return false;
		}

		// When the whole group is being removed anyway, the removal of its 24 V device does not
		// trigger this rule.
		return !changeSet.IsExtensibleGroupRemoved<ControlElectronicsGroupType>()
			&& changeSet.IsDeviceRemoved(Guids4Plugin.Ce24VDeviceTypeId);
	}

	/// <inheritdoc />
	public void Then(IGraph graph, GraphChangeSet changeSet)
	{
		// Each removed 24 V device entry carries the group it belonged to, and that group is the
		// one removed below.
		var groups = changeSet.RemovedDevices
			.Where(x => x.Device.IsControlElectronics24V()).ToArray();

		foreach (var group in groups)
		{
			var controlElectronicsCPUConnection = group.Group.GetLogicalConnections(
				Shared.Common.Infrastructure.Commons.LogicalConnectionGuids.ControlElectronicsCPUConnection);
			// Networks are collected before the group is removed, while its CPU connections can
			// still be read from the graph.
			IReadOnlyNetwork[] networksToBeRemoved = RemoveCPUNetworkRule.CollectNetworksToRemove(graph, controlElectronicsCPUConnection).ToArray();

			// The group goes first, then the networks that were collected from it.
			graph.Remove([group.Group]);
			graph.Remove(networksToBeRemoved);
		}
	}
}
