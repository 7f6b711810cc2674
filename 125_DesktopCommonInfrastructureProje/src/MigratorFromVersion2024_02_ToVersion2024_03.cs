/*
 * Flags 24 V power supplies for reset. DoMigration checks the graph, then Migrate24V finds DC link
 * groups whose stored clearances include a 24 V DC supply reset. It follows their 24 V power
 * supply connections back to the source devices and sets ResetReason to true on each one through a
 * graph writer.
 */
using System;
using System.Linq;

using Desktop.DCLink.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

using PluginInterface = Cyravex.Plugin;
using SharedCommons = Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2024_02_ToVersion2024_03 : IMigrationStep
    {

        public void DoMigration(PluginInterface.IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            Migrate24V(graph);
        }

        private static void Migrate24V(PluginInterface.IGraph graph)
        {
            // The query is lazy and runs only when the loop below enumerates it. Sources that are
            // not devices are dropped by OfType. Distinct on the device ids means a supply that
            // feeds two flagged DC links gets only one writer.
            var powerSupplies = graph.GetExtensibleGroups()
                .Where(group => group.Type is DcLinkGroupType)
                .Where(dcLink => dcLink.RestoreListJson<Clearance>("DcLinkClearances")
                    .Any(x => x.Type == ClearanceType.Clearance24VDcSupplyReset))
                .SelectMany(dcLink => dcLink.GetLogicalConnections(SharedCommons.LogicalConnectionGuids.PowerSupply24VDcLinkConnection)
                    .Select(connection => connection.Source).OfType<PluginInterface.IReadOnlyDevice>()
                    .Select(powerSupply => powerSupply.Id))
                .Distinct().Select(deviceId => graph.GetDevice(deviceId)).Select(powerSupplyDevice => graph.GetWriter(powerSupplyDevice));
                
            foreach (var power in powerSupplies)
            {
                power.StoreBool("ResetReason", true);
            }
            
        }

        public void DoFinalizeMigration(PluginInterface.IGraph graph)
        {
            // Intentionally left empty
        }
    }
}
