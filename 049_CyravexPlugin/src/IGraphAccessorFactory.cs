using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Plugin;

/// <summary>
/// Internal factory for the accessors that plugins receive. Read accessors return read-only views,
/// while write accessors expose the graph and identifiables through their writable interfaces. Both
/// kinds take the same services bundle, so a read view and a write view built from one bundle act
/// on the same solution graph.
/// </summary>
internal interface IGraphAccessorFactory
{
    /// <summary>
    /// Creates a read-only graph accessor.
    /// </summary>
    IReadOnlyGraph CreateReadAccessor(IGraphAccessorServices graphServices);
    
    /// <summary>
    /// Creates a writable accessor.
    /// </summary>
    IGraph CreateWriteAccessor(IGraphAccessorServices graphServices);
    
    /// <summary>
    /// Creates a read-only identifiable accessor for the provided graph.
    /// </summary>
    /// <remarks>
    /// Use this whenever you need to create an accessor for an identifiable that's not part of the graph. Otherwise, just go through the graph.
    /// </remarks>
    IReadOnlyAccessor ReadOnly(IGraphAccessorServices graphServices, Identifiable identifiable);
    
    /// <summary>
    /// Creates a writable identifiable accessor for the provided graph.
    /// </summary>
    /// <inheritdoc cref="ReadOnly"/>
    /// <remarks>
    /// Same as read-only, but the created accessor has write-permissions.
    /// </remarks>
    IAccessor Writable(IGraphAccessorServices graphServices, Identifiable identifiable);
}
