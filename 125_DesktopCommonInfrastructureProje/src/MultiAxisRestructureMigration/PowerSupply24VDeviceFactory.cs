/*
 * Creates the 24 V power supply device in a project and gives it its initial state. CreateDevice
 * gets the effective name from the name service and creates the device by its type id. On success
 * it fills in the defaults and marks the device as not orderable. The defaults stamp the current
 * version, clear the reset reason and store one consumer group as JSON. PowerSupplyNetworkManager
 * then builds a matching article with a 24 V DC network interface.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

/// <summary>
/// Device factory for the PowerSupply24VDeviceType
/// </summary>
public class PowerSupply24VDeviceFactory : PluginDeviceFactory
{
	/// <summary>
	/// nameof makes each constant equal to its own name, and that name is used as the property key
	/// on the device.
	/// </summary>
	private const string ResetReason = nameof(ResetReason);
	private const string ConsumerGroupId = nameof(ConsumerGroupId);
	
	private readonly INameService _nameService;
	private readonly IWriteVersionInfo _versionWriter;
    
    public PowerSupply24VDeviceFactory(INameService nameService, IWriteVersionInfo versionWriter)
	{
		_nameService = nameService;
		_versionWriter = versionWriter;
	}

	/// <summary>
	/// Creates a device with the 24V power supply type and sets default properties.
	/// </summary>
	/// <param name="project">Project where the device is added</param>
	/// <param name="name">Name of the device</param>
	/// <returns>The new device</returns>
	public override IDevice? CreateDevice(IGroup? project, string name)
	{
		// With no project there is nothing to create the device in, so null is returned instead of
		// throwing.
		if (project == null)
		{
			return null;
		}

		string effectiveName = _nameService.CreateName(project, name);

		// Creation may return null; in that case no defaults are written and the null is passed on
		// to the caller.
		IDevice? device = project.CreateDevice(PowerSupply24VDeviceType.SizerDeviceTypeId.ToString(), effectiveName);

		if (device != null)
		{
			SetDefaultProperties(device);
			device.IsOrderable = false;
		}

		return device;
	}

	private void SetDefaultProperties(IDevice device)
	{
		_versionWriter.SetCurrentSizerVersion(new SizerDevice(device.Id));

		device.StoreBool(ResetReason, false);

		// The same list is stored as JSON and passed to the network manager, so the stored group
		// ids and the article ids match.
		List<ConsumerGroup> consumers = new List<ConsumerGroup>
		{
			new ConsumerGroup("24V Consumer group 1")
		};

		device.StoreListJson(ConsumerGroupId, consumers);
        
        var powerSupplyNetworkManager = new PowerSupplyNetworkManager(device);
        powerSupplyNetworkManager.UpdatePorts(consumers);
    }
}
