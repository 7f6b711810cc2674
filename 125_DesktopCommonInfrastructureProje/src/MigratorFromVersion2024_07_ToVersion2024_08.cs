using System.Linq;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Migration step from 2024.07 to 2024.08: removes the raw gearbox adapter order number
    /// property.
    /// </summary>
    public sealed class MigratorFromVersion2024_07_ToVersion2024_08 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            
            //previous to 2024.08 there was a store property gearboxadapterordernumberraw, which will be removed
            RemoveAdapterOrderNumberRaw(graph);
        }
        
        public void DoFinalizeMigration(IGraph graph)
        {
            // Intentionally left empty
        }

        private void RemoveAdapterOrderNumberRaw(IGraph graph)
        {
            //remove all orderNumberRaw properties, that are storing the value "_RAW" string.
            foreach (var deviceToCleanUp in graph.GetDevices().Where(x => x.GetProperty("OrdNmb_GearboxAdapter_Raw") != null))
            {
                // Any device that has the property loses it, whatever the stored value.
                deviceToCleanUp.RemoveProperty("OrdNmb_GearboxAdapter_Raw");
            }
        }
    }
}
