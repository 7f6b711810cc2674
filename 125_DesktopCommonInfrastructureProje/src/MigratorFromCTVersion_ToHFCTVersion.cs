/*
 * Migration step whose DoMigration and DoFinalizeMigration both return without touching the graph.
 */
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromCTVersion_ToHFCTVersion : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
        }

        public void DoFinalizeMigration(IGraph graph)
        {
        }
    }
}
