/*
 * Validates the migration meta infos and then picks a builder by target device type. ET200_AL gets
 * the single-device builder and ET200_ECOPN the multi-device builder, while any other type throws.
 * Validation runs before the type switch, so a null member or an empty name or type throws
 * ArgumentNullException even when the type is unsupported.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Builders.ConcreteImplementations;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Builders;

internal class DeviceBuilderFactory
{
	private static void CheckMetaInfos(MigrationMetaInfos metaInfos)
	{
		ArgumentNullException.ThrowIfNull(argument: metaInfos.ProductService, paramName: "metaInfos.ProductService");
		ArgumentNullException.ThrowIfNull(argument: metaInfos.DestinationProject, paramName: "metaInfos.DestinationProject");
		ArgumentNullException.ThrowIfNull(argument: metaInfos.DeviceFactoryService, paramName: "metaInfos.DeviceFactoryService");
		ArgumentNullException.ThrowIfNull(argument: metaInfos.InfoManager, paramName: "metaInfos.InfoManager");
		// The name and the target type must also be non-empty, whereas the other members are
		// checked only for null.
		if (string.IsNullOrEmpty(metaInfos.MigratedDeviceName))
		{
			throw new ArgumentNullException("MigratedDeviceName");
		}
		ArgumentNullException.ThrowIfNull(argument: metaInfos.MigratedSolutionGraph, paramName: "metaInfos.MigratedSolutionGraph");
		ArgumentNullException.ThrowIfNull(argument: metaInfos.MigrationMappings, paramName: "metaInfos.MigrationMappings");
		ArgumentNullException.ThrowIfNull(argument: metaInfos.SourceDevice, paramName: "metaInfos.SourceDevice");
		ArgumentNullException.ThrowIfNull(argument: metaInfos.SourceSolutionGraph, paramName: "metaInfos.SourceSolutionGraph");
		if (string.IsNullOrEmpty(metaInfos.TargetDeviceType))
		{
			throw new ArgumentNullException("TargetDeviceType");
		}
	}

	internal static IDeviceBuilder GetTargetDeviceBuilder(MigrationMetaInfos metaInfos)
	{
		CheckMetaInfos(metaInfos);
		// Matching is exact and case-sensitive, so a value such as "et200_al" reaches the throwing
		// default.
		return metaInfos.TargetDeviceType switch
		{
			"ET200_AL" => new Et200AlDeviceBuilder(metaInfos), 
			"ET200_ECOPN" => new Et200EcoPnDeviceBuilder(metaInfos), 
			_ => throw new Exception("DeviceType " + metaInfos.TargetDeviceType + " is not supported."), 
		};
	}
}
