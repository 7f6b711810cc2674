/*
 * Migration step built with a name service, which it keeps in a field; its DoMigration and
 * DoFinalizeMigration return without changing the graph.
 */
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromUIVersion_ToCTVersion : IMigrationStep
    {
        private readonly INameService _nameService;

        public MigratorFromUIVersion_ToCTVersion(INameService nameService)
        {
            _nameService = nameService;
        }

        public void DoMigration(IGraph graph)
        {
        }

        public void DoFinalizeMigration(IGraph graph)
        {
        }
    }
}
