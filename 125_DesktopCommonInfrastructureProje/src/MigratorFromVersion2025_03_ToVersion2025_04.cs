namespace Desktop.Common.Infrastructure.ProjectMigration;

using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;

/// <summary>
/// Behandelt alle Datenmigrationen für den Schritt von Version 2025.03 zu 2025.04.
/// </summary>
public sealed class MigratorFromVersion2025_03_ToVersion2025_04 : IMigrationStep
{
    /// <summary>
    /// Führt die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoMigration(IGraph graph)
    {
        // This step changes no data; it only checks that the graph is not null.
        Precondition.IsNotNull(graph, nameof(graph));
    }

    /// <summary>
    /// Finalisiert die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoFinalizeMigration(IGraph graph)
    {
    }
}
