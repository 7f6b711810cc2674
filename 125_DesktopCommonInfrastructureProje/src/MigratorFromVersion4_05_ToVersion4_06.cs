/*
 * Migration step that changes nothing: DoMigration and DoFinalizeMigration both return without
 * touching the graph.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration;

using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;

public class MigratorFromVersion4_05_ToVersion4_06 : IMigrationStep
{
   public void DoMigration(IGraph graph)
   {
   }

   public void DoFinalizeMigration(IGraph graph)
   {
   }
}
