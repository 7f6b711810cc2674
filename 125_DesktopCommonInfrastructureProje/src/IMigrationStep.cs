using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration;

/// <summary>
/// A step that changes the sizer graph in place, through two separate calls.
/// </summary>
public interface IMigrationStep
{
    /// <summary>
    /// Run the migration step.
    /// </summary>
    /// <param name="graph">The sizer object graph</param>
    public void DoMigration(IGraph graph);

    /// <summary>
    /// Run the finalization of the migration step.
    /// </summary>
    /// <param name="graph">The sizer object graph</param>
    public void DoFinalizeMigration(IGraph graph);
}
