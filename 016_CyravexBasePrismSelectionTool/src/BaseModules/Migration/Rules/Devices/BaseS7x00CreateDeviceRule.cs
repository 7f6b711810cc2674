/*
 * Shared create-device step for S7 controller rules. MigrateToTargetDevices replaces the migration
 * candidates recorded for one source device with a newly built solution graph and marks the device
 * as migrated. MigrateSpecificDevice passes the actual device conversion to S71500MigrationHelper,
 * along with the current option groups and the global culture. Both methods need their facts to
 * exist and throw MigrationException if they are missing.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices
{
    public abstract class BaseS7x00CreateDeviceRule : BaseCreateDeviceRule
    {
        protected void MigrateToTargetDevices(Ids selectedMigrationTarget, Device device, string migratedDeviceName)
        {
            var migratedSolutionGraphFact = FactLocator.Resolve<MigratedSolutionGraphFact>(this).FirstOrDefault();
            if (migratedSolutionGraphFact == null)
            {
                throw new MigrationException("No MigratedSolutionGraphFact");
            }

            // The removal runs before the new graph is built and added, so the only candidate
            // added after it is the graph from this call.
            migratedSolutionGraphFact.RemoveMigrationCandidatesForSourceDevice(device);

            var migratedSolutionGraph = MigrateDeviceAsNewSolutionGraph(device, selectedMigrationTarget, migratedDeviceName);

            migratedSolutionGraphFact.AddMigrationCandidate(device, migratedSolutionGraph);

            // The DeviceMigratedFact is inserted last, after the new candidate has been stored.
            FactLocator.Insert(new DeviceMigratedFact(device), this);
        }

        protected override void MigrateSpecificDevice(Device sourceDevice, string migratedDeviceName, string targetDeviceType, ISolutionGraph migratedSolutionGraph, Project destinationProject, Dictionary<string, MigrationTargetInfo> migrationMappings)
        {
            // The culture is resolved globally rather than per rule and is only forwarded to the
            // helper.
            CultureInfo culture = FactLocator.ResolveGlobal<CultureInfo>();

            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFact == null)
            {
                throw new MigrationException("No OptionGroupsFact");
            }

            GLog.Info(this, $"Migrating device {sourceDevice.DeviceTypeId} '{sourceDevice.Name}':");

            S71500MigrationHelper.MigrateDevice(migratedDeviceName, ProductService, MigrationInfoManager, sourceDevice, SourceSolutionGraph, migratedSolutionGraph, destinationProject, migrationMappings, optionGroupsFact.OptionGroups, culture);

            GLog.Info(this, "Migration completed for source device '" + sourceDevice.Name + "'.");
        }
    }
}
