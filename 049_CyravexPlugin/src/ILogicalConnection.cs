namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a logical connection.
/// </summary>
/// <remarks>
/// Logical connections will be deleted with their source or target object.
/// </remarks>
public interface ILogicalConnection : IPropertyContainer
{
    /// <summary>
    /// The target identifiable of the connection.
    /// </summary>
    IReadOnlyAccessor? Target { get; }
    
    /// <summary>
    /// The source identifiable of the connection.
    /// </summary>
    IReadOnlyAccessor? Source { get; }

    /// <summary>
    /// The type of the connection (e.g. composite or reference).
    /// </summary>
    ConnectionType ConnectionType { get; }

    /// <summary>
    /// The unique identifier of the <see cref="PluginLogicalConnectionModel" /> the connection is instance of.
    /// </summary>
    public Guid ConnectionTypeId { get; }

    /// <summary>
    /// The name of the connection.
    /// </summary>
    string? Name { get; set; }

    /// <summary>
    /// Removes the connection.
    /// </summary>
    void Disconnect();
}
