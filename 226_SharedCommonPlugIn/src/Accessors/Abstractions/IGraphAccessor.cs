/*
 * Contract for holding the current graph: Set stores it, Current reads it back.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Accessors.Abstractions;

public interface IGraphAccessor
{
    IGraph Current { get; }

    void Set(IGraph graph);
}
