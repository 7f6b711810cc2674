using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Common;

/// <summary>
/// Restores status messages stored in the graph when the graph is initialized.
/// </summary>
public interface IPersistedStatusChecker
{
    /// <summary>
    ///     Checks the graph for persisted status messages, that should be reactivated on initialization.
    /// </summary>
    /// <param name="graph">The graph.</param>
    void CheckForPersistedStatusMessages(IReadOnlyGraph graph);
}
