using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Shared.Base.GuidPool;
using Shared.Common.PlugIn.GraphChangeSetHelper;

using System;
using System.Linq;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

/// <summary>
/// The rule <see cref="RenameCe24VDevice"/> is triggered when the control electronics group is created or renamed
/// in the tree view. In this case the CE24V device gets the name of the group.
/// </summary>
public class RenameCe24VDevice : IGraphManipulationRule
{
	public string Name => nameof(RenameCe24VDevice);

	public bool When(GraphChangeSet? changeSet)
	{
		if (changeSet is null)
		{
			return false;
		}

		// Creation and renaming are both handled, so the 24 V device carries the group name from
		// the start and after each rename.
		if (changeSet.IsExtensibleGroupCreated<ControlElectronicsGroupType>()
			|| changeSet.AreExtensibleGroupPropertiesChanged<ControlElectronicsGroupType>("Name"))
		{
			return true;
		}

		return false;
	}

	public void Then(IGraph graph, GraphChangeSet changeSet)
	{
		// ToList runs every lookup before any name is set, so renaming does not run while the
		// change set is still being enumerated.
		changeSet.GroupChanges.Select(x => x.Group)
			.OfType<IReadOnlyExtensibleGroup>()
			.Where(x => x.Type is ControlElectronicsGroupType)
			.Select(x => GetCeDeviceAndName(graph, x, x.GetName()))
			.ToList()
			.ForEach(tuple => tuple.ceDevice.SetName(tuple.ceName));
	}

	private static (IDevice ceDevice, string ceName) GetCeDeviceAndName(IGraph graph, IReadOnlyAccessor controlElectronics, string ceName)
	{
		// The first device whose type id matches the 24 V device type is taken; with no such
		// device the result is null.
		var ce24VDevice = graph.GetExtensibleGroup(controlElectronics.Id)
				.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == Guids4Plugin.Ce24VDeviceTypeId.ToString());
		return (ce24VDevice, ceName);
	}
}
