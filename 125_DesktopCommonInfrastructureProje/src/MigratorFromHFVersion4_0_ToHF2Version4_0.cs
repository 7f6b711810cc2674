/*
 * Migration step whose DoMigration and DoFinalizeMigration both return without touching the graph.
 */
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromHFVersion4_0_ToHF2Version4_0 : IMigrationStep
    {
        public void DoMigration(IGraph graph)
        {
        }

        public void DoFinalizeMigration(IGraph graph)
        {
        }
    }
}
