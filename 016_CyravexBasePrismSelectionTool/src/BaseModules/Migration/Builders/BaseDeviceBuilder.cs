/*
 * Base for migration builders, which copies the meta infos into read-only properties and offers
 * two ways to place one migrated article on a target device. Both try the next free module slot
 * first, and on success the article is added there with its default accessories and recorded as
 * migrated. When no slot is free, MigrateInSameDevice adds the article to the device itself with a
 * not-plugged warning. MigrateInMultiDevices instead creates another device of the same type and
 * name and retries there. Subclasses build the target device in GetTargetDeviceGraph and call one
 * of these methods for each migrated article.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Logging;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Builders;

internal abstract class BaseDeviceBuilder : IDeviceBuilder
{
	internal BaseDeviceBuilder(MigrationMetaInfos metaInfos)
	{
		TargetDeviceType = metaInfos.TargetDeviceType;
		MigratedDeviceName = metaInfos.MigratedDeviceName;
		InfoManager = metaInfos.InfoManager;
		SourceDevice = metaInfos.SourceDevice;
		SourceSolutionGraph = metaInfos.SourceSolutionGraph;
		MigratedSolutionGraph = metaInfos.MigratedSolutionGraph;
		DestinationProject = metaInfos.DestinationProject;
		MigrationMappings = metaInfos.MigrationMappings;
		DeviceFactoryService = metaInfos.DeviceFactoryService;
		ProductService = metaInfos.ProductService;
	}

	protected Project DestinationProject { get; }

	protected IDeviceFactoryService DeviceFactoryService { get; }

	protected InfoManager InfoManager { get; }

	protected string MigratedDeviceName { get; }

	protected ISolutionGraph MigratedSolutionGraph { get; }

	protected IDictionary<string, MigrationTargetInfo> MigrationMappings { get; }

	protected IProductService ProductService { get; }

	protected Device SourceDevice { get; }

	protected ISolutionGraph SourceSolutionGraph { get; }

	protected string TargetDeviceType { get; }

	/// <summary>
	/// Adds the article to the device without a slot, and unlike the slotted path it adds no
	/// default accessories.
	/// </summary>
	private void AddModuleInDevice(IDeviceFactory deviceFactory, Device targetDevice, KeyValuePair<string, MigrationTargetInfo> migrationMapping, string migratedMlfb)
	{
		Article module = deviceFactory.AddArticle(migratedMlfb);
		AddUnpluggedModuleMigrationWarning(targetDevice, migratedMlfb, migrationMapping, module);
	}

	private void AddModuleInSlot(Slot slot, IDeviceFactory deviceFactory, string migratedMlfb, KeyValuePair<string, MigrationTargetInfo> migrationMapping)
	{
		Article module = deviceFactory.AddArticle(migratedMlfb, slot);
		deviceFactory.AddDefaultAccessories(module);
		AddPluggedModuleMigrationInfo(slot, migratedMlfb, migrationMapping, module);
	}

	private void AddPluggedModuleMigrationInfo(Slot slot, string migratedMlfb, KeyValuePair<string, MigrationTargetInfo> migrationMapping, Article module)
	{
		GLog.Info(new object(), $"  ---> module {migratedMlfb} plugged into slot #{slot.SlotPositionInRack}");
		// The mapping key is wrapped as an Article to serve as the source for the migration info,
		// and wrapped as a Module to serve as the source for the log entry.
		ArticleMigrationHelper.AddMigrationInfoForMigratedArticle(module, new Article(migrationMapping.Key), MigrationMappings, InfoManager);
		InfoManager.AddLogging(new Module(migrationMapping.Key), module);
	}

	private void AddUnpluggedModuleMigrationWarning(Device targetDevice, string migratedMlfb, KeyValuePair<string, MigrationTargetInfo> migrationMapping, Article module)
	{
		GLog.Info(new object(), "  ---> module " + migratedMlfb + " plugged into device #" + ((GraphElement)targetDevice).Name);
		ArticleMigrationHelper.AddMigrationInfoForMigratedArticle(module, new Article(migrationMapping.Key), MigrationMappings, InfoManager);
		InfoManager.AddLogging(new Module(migrationMapping.Key), module);
		InfoManager.AddWarning(targetDevice, "Migration.NotPluggedDuringMigration", module);
	}

	public abstract ISolutionGraph GetTargetDeviceGraph();

	protected void MigrateInMultiDevices(IDeviceFactory deviceFactory, Device targetDevice, KeyValuePair<string, MigrationTargetInfo> migrationMapping, string migratedMlfb)
	{
		Slot nextFreeModuleSlot = Et200MigrationHelper.GetNextFreeModuleSlot(MigratedSolutionGraph, ProductService, targetDevice);
		if (null != nextFreeModuleSlot)
		{
			AddModuleInSlot(nextFreeModuleSlot, deviceFactory, migratedMlfb, migrationMapping);
			return;
		}
		// With no free slot, a new device is created in the destination project, using the
		// target's type id and name. It becomes the current migration target and is logged against
		// the source device, and then the recursion retries on it. The recursion ends once a
		// device offers a free slot.
		IDeviceFactory factory = DeviceFactoryService.GetFactory(targetDevice.DeviceTypeId, MigratedSolutionGraph);
		Device device = factory.CreateDevice(DestinationProject, ((GraphElement)targetDevice).Name);
		InfoManager.CurrentMigrationTarget = device;
		InfoManager.AddLogging(device, SourceDevice);
		MigrateInMultiDevices(factory, device, migrationMapping, migratedMlfb);
	}

	protected void MigrateInSameDevice(IDeviceFactory deviceFactory, Device targetDevice, KeyValuePair<string, MigrationTargetInfo> migrationMapping, string migratedMlfb)
	{
		Slot nextFreeModuleSlot = Et200MigrationHelper.GetNextFreeModuleSlot(MigratedSolutionGraph, ProductService, targetDevice);
		if (null != nextFreeModuleSlot)
		{
			AddModuleInSlot(nextFreeModuleSlot, deviceFactory, migratedMlfb, migrationMapping);
		}
		else
		{
			// With no free slot, the module stays on the same device unplugged and gets a warning.
			AddModuleInDevice(deviceFactory, targetDevice, migrationMapping, migratedMlfb);
		}
	}
}
