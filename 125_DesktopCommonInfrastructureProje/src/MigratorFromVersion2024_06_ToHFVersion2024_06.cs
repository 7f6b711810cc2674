/*
 * A migration step that leaves the project graph unchanged in both the migration and the
 * finalization phase.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2024_06_ToHFVersion2024_06 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
            // Only the null-graph precondition runs here; no property is read or written.
            Precondition.IsNotNull(graph, nameof(graph));
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            // Intentionally left empty
        }
    }
}
