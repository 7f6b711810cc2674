/*
 * Performs ET200-family device migration. MigrateSpecificDevice picks one of three strategies from
 * the source type and target family: ET200_S to ET200_SP uses a dedicated helper, ET200_ECOPN and
 * ET200_AL use a device builder, and all other cases use the general ET200 helper.
 * MigrateToTargetDevices drives the base class once per selected target choice and records each
 * resulting graph as a migration candidate in the MigratedSolutionGraphFact. It then marks the
 * device as migrated by inserting a DeviceMigratedFact.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Builders;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;

public abstract class BaseEt200CreateDeviceRule : BaseCreateDeviceRule
{
    /// <summary>
    /// Null source, null or empty target type, or a missing OptionGroupsFact all throw before
    /// anything is logged or built.
    /// </summary>
    protected override void MigrateSpecificDevice(
        Device sourceDevice,
        string migratedDeviceName,
        string targetDeviceType,
        ISolutionGraph migratedSolutionGraph,
        Project destinationProject,
        Dictionary<string, MigrationTargetInfo> migrationMappings)
    {
        ArgumentNullException.ThrowIfNull(sourceDevice, nameof(sourceDevice));
        if (string.IsNullOrEmpty(targetDeviceType))
        {
            throw new ArgumentNullException(nameof(targetDeviceType));
        }

        OptionGroupsFact? optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
        if (null == optionGroupsFact)
        {
            throw new Exception("option group fact is not set. This is important for the evaluation criteria.");
        }

        CultureInfo cultureInfo = FactLocator.ResolveGlobal<CultureInfo>();

        GLog.Info(this, $"Migrating device {sourceDevice.DeviceTypeId} '{sourceDevice.Name}':");


        // The ET200_S to ET200_SP path alone requires the global IProductApplicationService and
        // the option groups, and it throws when the service is absent.
        if (sourceDevice.DeviceTypeId == "ET200_S" && targetDeviceType == "ET200_SP")
        {
            IProductApplicationService productApplicationService = FactLocator.ResolveGlobal<IProductApplicationService>();
            if (null == productApplicationService)
            {
                throw new Exception("product application service is not set.");
            }

            Et200StoSpMigrationHelper.MigrateDevice(
                optionGroupsFact,
                targetDeviceType,
                migratedDeviceName,
                ProductService,
                MigrationInfoManager,
                sourceDevice,
                SourceSolutionGraph,
                migratedSolutionGraph,
                destinationProject,
                migrationMappings,
                cultureInfo,
                productApplicationService);
        }
        else if (targetDeviceType is "ET200_ECOPN" or "ET200_AL")
        {
            // This path passes all its inputs to the builder bundled in a single
            // MigrationMetaInfos object rather than as separate arguments.
            DeviceBuilderFactory.GetTargetDeviceBuilder(
                new MigrationMetaInfos
                {
                    ProductService = ProductService,
                    DestinationProject = destinationProject,
                    DeviceFactoryService = DeviceFactoryService,
                    InfoManager = MigrationInfoManager,
                    MigratedDeviceName = migratedDeviceName,
                    MigratedSolutionGraph = migratedSolutionGraph,
                    MigrationMappings = migrationMappings,
                    SourceDevice = sourceDevice,
                    SourceSolutionGraph = SourceSolutionGraph,
                    TargetDeviceType = targetDeviceType
                }).GetTargetDeviceGraph();
        }
        else
        {
            // The fallback covers every other target family and receives neither the option groups
            // nor the application service.
            Et200MigrationHelper.MigrateDevice(
                targetDeviceType,
                migratedDeviceName,
                ProductService,
                MigrationInfoManager,
                sourceDevice,
                SourceSolutionGraph,
                migratedSolutionGraph,
                destinationProject,
                migrationMappings,
                cultureInfo);
        }

        GLog.Info(this, $"Migration completed for source device '{sourceDevice.Name}'.");
    }

    /// <summary>
    /// Requires a MigratedSolutionGraphFact and throws without one.
    /// </summary>
    protected void MigrateToTargetDevices(ValuesOption<ISelectionOption> migrationTargetChoice, Device device, string migratedDeviceName)
    {
        MigratedSolutionGraphFact? migratedSolutionGraphFact = FactLocator.Resolve<MigratedSolutionGraphFact>(this).FirstOrDefault();
        if (null == migratedSolutionGraphFact)
        {
            throw new MigrationException("No MigratedSolutionGraphFact");
        }

        // Old candidates for this device are cleared first, so running the migration again
        // replaces the candidates instead of adding to them.
        migratedSolutionGraphFact.RemoveMigrationCandidatesForSourceDevice(device);
        // Produces one new graph per selected choice; with none selected the device ends up with
        // no candidates.
        foreach (ISelectionOption choice in migrationTargetChoice.Values.Where(choice => choice.IsSelected))
        {
            ISolutionGraph migratedSolutionGraph = MigrateDeviceAsNewSolutionGraph(device, choice.Id, migratedDeviceName);

            migratedSolutionGraphFact.AddMigrationCandidate(device, migratedSolutionGraph);
        }

        // Inserted even when no choice was selected, which marks the device as handled for later
        // rules.
        FactLocator.Insert(new DeviceMigratedFact(device), this);
    }
}
