/*
 * Rewrites stored data in a project graph as one migration step, working in place through the
 * graph and the serialization helpers. DoMigration makes one pass over the devices, fixing
 * rotary-table object data and 24V DC link tier ids. It then runs three graph-wide passes in a
 * fixed order: it turns on power component display for DC links, rewrites 1FW3 base type strings
 * on rotary motors, and detaches axes from motion control networks. The class keeps no state
 * between calls.
 */
using ObjectData = Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects.ObjectData;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2022_10VersionObjects;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Common.DomainModel.Commons.Enums;
using ArgumentNullException = System.ArgumentNullException;

namespace Desktop.Common.Infrastructure.ProjectMigration;

public class MigratorFromVersion2022_11_ToVersion2022_12 : IMigrationStep
{
	private const string PropertyName_DcLinkTierId = "DcLinkTierId";

	private const string PropertyName_OrderNumberBasetype = "OrdNmb_Basetype";

	private const string PropertyName_DataIdOrderNumberBaseType = "DataIdOrderNumberBaseType";

	public void DoMigration(IGraph graph)
	{
		// Guards once for the whole step, so the helpers below only check for null where they do
		// so themselves.
		Precondition.IsNotNull(graph, "graph");
		// One device loop serves both per-device migrations, because a device matches at most one
		// of the two device types.
		foreach (IDevice device in graph.GetDevices())
		{
			if (device.DeviceType.Equals(MechanicalDataDeviceType.GetInstance()))
			{
				MigrateSpecificMomentOfInertiaObjectData(device);
			}
			if (device.DeviceType.Equals(PowerSupply24VDeviceType.GetInstance()))
			{
				MigrateDcLinkTierIdToGraphId(device);
			}
		}
		// These passes read graph groups and networks rather than single devices, so they run
		// after the device loop.
		MigrateShowPowerComponentsSelection(graph);
		Migrate1FW3BaseTypes(graph);
		MigrateControlElectronics(graph);
	}

	/// <summary>
	///     In the PEL, the changed 1FW3 base type objects (ids starting with 1FW3*2*...) must be replaced by a '.' instead of a '_'.
	///     IOW instead of '1FW3_2_', we need to have an order number with '1FW3.2.'
	/// </summary>
	/// <param name="graph"></param>
	private void Migrate1FW3BaseTypes(IGraph graph)
	{
		foreach (IDevice device in graph.GetDevices())
		{
			if (device.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()))
			{
				Migrate1FW3BaseType(device);
			}
		}
	}

	/// <summary>
	/// Both stored properties get the same check, each on its own. A value is changed only if it
	/// starts with "1FW3", has more than 14 characters and has '_' at index 14. That single
	/// character becomes '.', so a 16-character value ending in "_AB" at indexes 14 to 16 keeps its
	/// length and only swaps that one character. Empty, missing or shorter values stay untouched.
	/// </summary>
	private void Migrate1FW3BaseType(IDevice device)
	{
		string baseType = SerializationHelperCommons.RestoreString(device, "DataIdOrderNumberBaseType");
		if (!string.IsNullOrEmpty(baseType) && baseType.StartsWith("1FW3") && baseType.Length > 14 && baseType[14] == '_')
		{
			// Only the character at index 14 is replaced by '.', and only when it is a '_'.
			string migratedBaseType = baseType.Remove(14, 1).Insert(14, ".");
			SerializationHelperCommons.StoreString(device, "DataIdOrderNumberBaseType", migratedBaseType);
		}
		string ordNmbBaseType = SerializationHelperCommons.RestoreString(device, "OrdNmb_Basetype");
		if (!string.IsNullOrEmpty(ordNmbBaseType) && ordNmbBaseType.StartsWith("1FW3") && ordNmbBaseType.Length > 14 && ordNmbBaseType[14] == '_')
		{
			string migratedOrdNmbBaseType = ordNmbBaseType.Remove(14, 1).Insert(14, ".");
			SerializationHelperCommons.StoreString(device, "OrdNmb_Basetype", migratedOrdNmbBaseType);
		}
	}

	/// <summary>
	/// Only mechanical data for the "RotaryTable" definition is converted. Other definitions keep
	/// their stored object list unchanged.
	/// </summary>
	private void MigrateSpecificMomentOfInertiaObjectData(IDevice device)
	{
		if (device.GetProperty("MechSysDefinitionName") != "RotaryTable")
		{
			return;
		}
		// Each stored entry without a sum inertia is projected into the newer object type, and
		// every other field is copied across. The projection is deferred, so it runs when
		// StoreListJson enumerates it.
		IEnumerable<ObjectData> source = Enumerable.Select<ObjectDataWithoutSumInertia, ObjectData>(SerializationHelperCommons.RestoreListJson<ObjectDataWithoutSumInertia>(device, "ObjectEditorData"), (ObjectDataWithoutSumInertia obj) => new ObjectData
		{
			Angle = obj.Angle,
			Geometry = obj.Geometry,
			InnerRadius = obj.InnerRadius,
			Length = obj.Length,
			Mass = obj.Mass,
			MassOfMissing = obj.MassOfMissing,
			Name = obj.Name,
			OuterRadius = obj.OuterRadius,
			OwnInertia = new NullablePinnableDouble(obj.OwnInertia.Value, true, true),
			Radius = obj.Radius,
			Width = obj.Width,
			ParalellInertia = obj.ParalellInertia,
			SumInertia = (new Func<NullablePinnableDouble>(delegate
			{
				// The sum is taken only when both inertias have values. For example, 2.0 and 0.5
				// give 2.5, while a null on either side gives null.
				double? ownInertia = obj.OwnInertia.Value;
				double? parallelInertia = obj.ParalellInertia.Value;
				double? sum = ownInertia.HasValue && parallelInertia.HasValue ? new double?(ownInertia.GetValueOrDefault() + parallelInertia.GetValueOrDefault()) : ((double?)null);
				// Geometries other than a mass point keep a null sum as null.
				if (obj.Geometry != ObjectType.MassPoint)
				{
					return new NullablePinnableDouble(sum, false, false);
				}
				// For a mass point, a null sum is stored as 0 through GetValueOrDefault, and the
				// last flag is set to true instead of false.
				return new NullablePinnableDouble(new double?(sum.GetValueOrDefault()), false, true);
			}))()
		});
		SerializationHelperCommons.StoreListJson(device, "ObjectEditorData", source);
	}

	/// <summary>
	///     In 2023.07 we changed the method how devices with a connections to the 24V DC tier are identified.
	///     Before we used the Id like "PowerSupplyA_Tier_1" and "TorqueMotorA_Tier_1", now we changed this to a struct with
	///     the graph id and the ordernumber ("PowerSupplyA_1_1FW3081_1XA21_0KA0").
	/// </summary>
	/// <param name="device"></param>
	private void MigrateDcLinkTierIdToGraphId(IDevice device)
	{
		// Only connections of the 24V DC link kind are rewritten. A device with none is left as it
		// is.
		foreach (ILogicalConnection logicalConnection in device.GetLogicalConnections(LogicalConnectionGuids.PowerSupply24VDcLinkConnection))
		{
			// Takes the text between the first and second '_' of the stored id, so "A_3_B" yields
			// "3". A stored id without any '_' makes the index 1 lookup throw.
			string tierSegment = SerializationHelperCommons.RestoreString(logicalConnection, "DcLinkTierId").Split('_')[1];
			// The new id pairs the connection target's id with that segment and is stored as a
			// JSON string under the same property name, replacing the old plain id.
			string tierIdJson = JsonConvert.SerializeObject(new GraphId(logicalConnection.Target.Id, tierSegment));
			SerializationHelperCommons.StoreString(logicalConnection, "DcLinkTierId", tierIdJson);
		}
	}

	public void DoFinalizeMigration(IGraph graph)
	{
	}

	/// <summary>
	///     Now we can selectively switch on and off the PowerComponentSelection. To avoid that all MMs switch
	///     immediately from 3°C to 50°C (where no standard MM can be present) this migration switches them back on.
	///     Users can however choose to switch it off manually.
	/// </summary>
	/// <param name="graph"></param>
	private void MigrateShowPowerComponentsSelection(IGraph graph)
	{
		foreach (IReadOnlyExtensibleGroup dcLink in GetDcLinks(graph))
		{
			// Writes through the graph's writer for the group, because GetDcLinks yields read-only
			// groups. Every DC link group gets true, whatever it held before.
			SerializationHelperCommons.StoreBool(graph.GetWriter(dcLink), "DcLinkShowPowerComponents", value: true);
		}
	}

	private static IEnumerable<IReadOnlyExtensibleGroup> GetDcLinks(IReadOnlyGraph graph)
	{
		// DC links are picked by the runtime type of the group type, not by comparing with a
		// single instance.
		return Enumerable.Where<IReadOnlyExtensibleGroup>(graph.GetExtensibleGroups(), (IReadOnlyExtensibleGroup d) => d.Type is DcLinkGroupType);
	}

	/// <summary>
	///     Disconnects axes from their motion control network when they are not assigned to a control unit
	///     or when the axes assigned to the control units of a control electronics group are spread over several networks
	/// </summary>
	/// <param name="graph"></param>
	/// <exception cref="ArgumentNullException"></exception>
	private void MigrateControlElectronics(IGraph graph)
	{
		if (graph == null)
		{
			throw new ArgumentNullException("graph");
		}
		// All four lists are built once up front. Later disconnections do not change which axes,
		// networks, control units or control electronics groups are visited.
		List<IExtensibleGroup> axes = Enumerable.ToList<IExtensibleGroup>(graph.GetExtensibleGroups(AxisGroupType.GetInstance()));
		List<INetwork> networks = Enumerable.ToList<INetwork>(Enumerable.Where<INetwork>(graph.GetNetworks(), (INetwork x) => x.Type is MotionControlNetworkType));
		List<IDevice> controlUnits = Enumerable.ToList<IDevice>(Enumerable.Where<IDevice>(graph.GetDevices(), (IDevice x) => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString()));
		List<IExtensibleGroup> chassi = Enumerable.ToList<IExtensibleGroup>(graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()));
		foreach (IExtensibleGroup item in axes)
		{
			AxisDriveType? storedDriveType = SerializationHelperCommons.RestoreEnum<AxisDriveType>(item, "AxisDriveType");
			// Skips only axes whose drive type is stored and equals None. An axis with no stored
			// drive type is still checked.
			if (storedDriveType.GetValueOrDefault() == AxisDriveType.None && storedDriveType.HasValue)
			{
				continue;
			}
			// An axis that no control unit links to through an axis connection is removed from the
			// first motion control network it is connected to, if there is one.
			if (Enumerable.All<IDevice>(controlUnits, (IDevice x) => !Enumerable.Any<ILogicalConnection>(x.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection), (ILogicalConnection a) => a.Target.Id == item.Id)))
			{
				INetwork network = Enumerable.FirstOrDefault<INetwork>(networks, (INetwork x) => Enumerable.Any(x.GetConnectedExtensibleGroups(), (IReadOnlyExtensibleGroup a) => a.Id == item.Id));
				network?.Disconnect(item);
			}
		}
		foreach (IExtensibleGroup parent in chassi)
		{
			List<IDevice> connectedControlUnits = Enumerable.ToList<IDevice>(Enumerable.Where<IDevice>(parent.GetDevices(), (IDevice x) => x.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString()));
			// This is a lazy query, so it is re-evaluated on each use below, against the control
			// units' current connections.
			IEnumerable<string> axisIdsAssignedToCUs = Enumerable.SelectMany<IDevice, string>(connectedControlUnits, (IDevice x) => Enumerable.Select(x.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection), (ILogicalConnection a) => a.Target.Id));
			if (!Enumerable.Any<string>(axisIdsAssignedToCUs))
			{
				continue;
			}
			IEnumerable<INetwork> networksWithAxisIdsAssignedToCu = Enumerable.Where<INetwork>(networks, (INetwork x) => HasAnyAxisAssignedToNetwork(x, axisIdsAssignedToCUs));
			bool anyNetworkWithoutAssignedAxis = Enumerable.Any<INetwork>(networksWithAxisIdsAssignedToCu, (INetwork x) => !HasAnyAxisAssignedToNetwork(x, axisIdsAssignedToCUs));
			// Because every network kept in the filter holds at least one assigned axis, a group
			// is skipped whenever its assigned axes sit on one network or on none. Disconnection
			// happens only when they are spread over two or more networks.
			if (Enumerable.Count<INetwork>(networksWithAxisIdsAssignedToCu) <= 1 && (!anyNetworkWithoutAssignedAxis || !Enumerable.Any(networksWithAxisIdsAssignedToCu)))
			{
				continue;
			}
			// When the axes are spread, every assigned axis of the group is detached from its
			// first matching network, including axes on the network that most of the others share.
			foreach (string axisId in axisIdsAssignedToCUs)
			{
				IExtensibleGroup axis = Enumerable.FirstOrDefault<IExtensibleGroup>(axes, (IExtensibleGroup x) => x.Id == axisId);
				INetwork network = Enumerable.FirstOrDefault<INetwork>(networks, (INetwork x) => Enumerable.Any(x.GetConnectedExtensibleGroups(), (IReadOnlyExtensibleGroup a) => a.Id == axis.Id));
				network?.Disconnect(axis);
			}
		}
	}

	private bool HasAnyAxisAssignedToNetwork(INetwork network, IEnumerable<string> axisIdsAssignedToCu)
	{
		// Matches by group id, so any connected group whose id appears among the assigned axis ids
		// counts, not only axis groups.
		return Enumerable.Any<IReadOnlyExtensibleGroup>(network.GetConnectedExtensibleGroups(), (IReadOnlyExtensibleGroup x) => Enumerable.Contains(axisIdsAssignedToCu, x.Id));
	}
}
