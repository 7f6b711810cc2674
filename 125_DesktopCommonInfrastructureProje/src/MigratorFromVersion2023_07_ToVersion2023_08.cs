using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// Step with no data changes; it exists so the version chain has no gap. The 2023.08 changes
    /// that need the databases (control units, DC-link construction and cooling) run in the
    /// plug-in's special migration steps.
    /// </summary>
    public sealed class MigratorFromVersion2023_07_ToVersion2023_08 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            // Intentionally left empty
        }
    }
}
