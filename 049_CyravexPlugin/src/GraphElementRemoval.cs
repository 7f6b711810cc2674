namespace Cyravex.Plugin;

/// <summary>
///   Holds the data for an removal from a <see cref="IReadOnlyGraph" />
/// </summary>
[PublicAPI]
public abstract class GraphElementRemoval
{
    /// <param name="element">The element which was removed</param>
    /// <param name="parent">the parent where it was removed from</param>
    internal GraphElementRemoval(IReadOnlyAccessor element, IReadOnlyAccessor parent)
    {
        // Element and Parent are protected, so only derived removal types can expose them. The
        // internal constructor keeps derivation within this assembly.
        Element = element;
        Parent = parent;
    }

    /// <summary>
    ///   Gets the element which was removed
    /// </summary>
    protected IReadOnlyAccessor Element { get; }

    /// <summary>
    ///   Gets the parent where it was removed from
    /// </summary>
    protected IReadOnlyAccessor Parent { get; }
}
