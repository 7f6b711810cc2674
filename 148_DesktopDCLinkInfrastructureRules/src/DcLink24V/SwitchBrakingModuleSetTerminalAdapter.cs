/*
 * Moves 24 V terminal adapter connections when a braking module is swapped. When fires only if, in
 * one change set, a terminal adapter connection was removed and a braking module container was
 * both created and removed, and no DC link group was removed. Then reconnects each removed
 * connection to the new braking module with copied parameters when the module's construction type
 * supports it, and otherwise clears the terminal adapter configuration.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V
{
    public sealed class SwitchBrakingModuleSetTerminalAdapter : IGraphManipulationRule
    {
        public string Name => nameof(SwitchBrakingModuleSetTerminalAdapter);

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                return false;
            }

            // Removing the whole DC link also removes its connections and containers, and that is
            // not a module swap.
            if (changeSet.IsExtensibleGroupRemoved<DcLinkGroupType>())
            {
                return false;
            }

            return changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.DcLink24VTerminalAdapters) && changeSet.AreArticleContainersCreated("BrakingModule") && changeSet.AreArticleContainersRemoved("BrakingModule");
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            // The matching connections are copied to an array before the graph is modified inside
            // the loop.
            foreach (ILogicalConnection removedLogicalConnection in changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLink24VTerminalAdapters).ToArray())
            {
                // Single throws if the change set created more than one braking module container;
                // When ensures at least one exists.
                var createdBrakingModule = changeSet.CreatedArticleContainers.Single(x => x.ContainerType == "BrakingModule");
                var typeOfConstruction = GetBrakingModuleTypeOfConstruction(createdBrakingModule);

                // Only booksize or compact braking modules take a terminal adapter, so for other
                // types the removed connection's configuration is discarded.
                if (!typeOfConstruction.IsBooksizeOrCompact())
                {
                    PortConfigurationHelpers.RemoveTerminalAdapterConfiguration(removedLogicalConnection, graph);
                    continue;
                }

                // A new connection is built from the removed connection's source so that the same
                // consumer now points at the new braking module.
                var newLogicalConnectionFromPreserved = new LogicalConnectionWrapper(
                    removedLogicalConnection.Source,
                    LogicalConnectionGuids.DcLink24VTerminalAdapters);

                newLogicalConnectionFromPreserved.Connect(
                    graph,
                    createdBrakingModule.Id,
                    PortConfigurationHelpers.CopyConnectionParameters(removedLogicalConnection));
            }
        }

        private static TypeOfConstruction GetBrakingModuleTypeOfConstruction(IReadOnlyArticleContainer brakingModule)
        {
            // A missing BrakingModuleType value yields the enum's default value instead of null.
            return SerializationHelperCommons.RestoreEnum<TypeOfConstruction>(brakingModule, "BrakingModuleType").GetValueOrDefault();
        }
    }
}
