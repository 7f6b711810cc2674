using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.Infrastructure.ProjectMigration;

/// <summary>
///     Provides the methode <see cref="DoMigration(IGraph)" /> to convert a project from version 2022.02.0 to 2022.04.0.
/// </summary>
/// <inheritdoc />
public class MigratorFromVersion2022_02_ToVersion2022_04 : IMigrationStep
{
    /// <inheritdoc />
    public void DoMigration(IGraph graph)
    {
        // This step changes no data; it only checks the graph argument.
        Precondition.IsNotNull(graph, nameof(graph));
    }

    /// <inheritdoc />
    public void DoFinalizeMigration(IGraph graph)
    {
    }
}
