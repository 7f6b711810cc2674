namespace Cyravex.Plugin;

/// <summary>
///   Holds the changes to an element in a <see cref="IReadOnlyGraph" />
/// </summary>
[PublicAPI]
public abstract class GraphElementChange
{
    /// <param name="element">The accessor which was updated</param>
    /// <param name="propertyName">The name of the property which is changed</param>
    internal GraphElementChange(IReadOnlyAccessor element, string propertyName)
    {
        // The internal constructor keeps subclasses inside this assembly, so extensions can read
        // changes but never create their own.
        Element = element;
        PropertyName = propertyName;
    }

    /// <summary>
    ///   Gets the accessor which was updated
    /// </summary>
    public IReadOnlyAccessor Element { get; }
    /// <summary>
    ///   Gets the name of the property which is changed
    /// </summary>
    public string PropertyName { get; }
}
