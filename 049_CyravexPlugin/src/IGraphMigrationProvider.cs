namespace Cyravex.Plugin;

/// <summary>
/// Provides an interface to enable migration of graphs within a certain plugin context.
/// </summary>
public interface IGraphMigrationProvider
{
    /// <summary>
    /// Migrates the graph to the current version of the plugin.
    /// </summary>
    /// <param name="graph">The graph to be migrated.</param>
    /// <param name="sourceVersion">The version of the graph before the new plugin version is first activated (e.g. after an update).</param>
    /// <param name="appVersion">The version of the software the graph was saved with.</param>
    void MigrateToCurrentVersion(IGraph graph, Version sourceVersion, Version appVersion);
}
