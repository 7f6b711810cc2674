/*
 * Moves a project graph from version 2022_08 to 2022_09 without changing any data: DoMigration
 * only checks that the graph is not null, and finalization does nothing.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Implementation for verions 22.08 => 22.09.
    /// </summary>
    public class MigratorFromVersion2022_08_ToVersion2022_09 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, "graph");
        }

        public void DoFinalizeMigration(IGraph graph)
        {
        }
    }
}
