/*
 * Holds one graph in a field: Set stores or replaces it, and Current returns it.
 */
using Cyravex.Plugin;
using Shared.Common.PlugIn.Accessors.Abstractions;

namespace Shared.Common.PlugIn.Accessors;

public sealed class GraphAccessor : IGraphAccessor
{
    private IGraph? _graph;

    /// <summary>
    /// Throws InvalidOperationException until Set has been called, so Set must run first.
    /// </summary>
    public IGraph Current =>
        _graph ?? throw new InvalidOperationException("Graph was not set.");

    public void Set(IGraph graph)
    {
        _graph = graph;
    }
}
