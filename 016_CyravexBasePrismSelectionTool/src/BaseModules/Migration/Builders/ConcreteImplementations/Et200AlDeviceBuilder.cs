/*
 * Builds the ET200 AL target. It creates one device from the target type and migrated name, makes
 * it the current migration target, and logs it against the source device. For every mapped source
 * article it places each migrated article number through MigrateInSameDevice, so articles that do
 * not fit remain unplugged on that single device. The current target is reset to null at the end,
 * and the shared migrated graph is returned.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Builders.ConcreteImplementations;

internal class Et200AlDeviceBuilder : BaseDeviceBuilder
{
	public Et200AlDeviceBuilder(MigrationMetaInfos metaInfos)
		: base(metaInfos)
	{
	}

	public override ISolutionGraph GetTargetDeviceGraph()
	{
		IDeviceFactory deviceFactory = DeviceFactoryService.GetFactory(TargetDeviceType, MigratedSolutionGraph);
		Device targetDevice = deviceFactory.CreateDevice(DestinationProject, MigratedDeviceName);
		InfoManager.CurrentMigrationTarget = targetDevice;
		InfoManager.AddLogging(targetDevice, SourceDevice);
		foreach (KeyValuePair<string, MigrationTargetInfo> migrationMapping in MigrationMappings)
		{
			IEnumerable<string> migratedArticleMlfb = ArticleMigrationHelper.GetMigratedArticleMlfb(MigrationMappings, new Article(migrationMapping.Key), targetDevice, InfoManager);
			foreach (string item in migratedArticleMlfb.ToList())
			{
				MigrateInSameDevice(deviceFactory, targetDevice, migrationMapping, item);
			}
		}
		InfoManager.CurrentMigrationTarget = null;
		return MigratedSolutionGraph;
	}
}
