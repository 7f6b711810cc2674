using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a logically connectable identifiable.
/// </summary>
/// <remarks>
/// Logical connections will be deleted with their source or target object.
/// </remarks>
[PublicAPI]
public interface ILogicalConnectable : IReadOnlyLogicalConnectable
{
    /// <summary>
    /// Connects the current identifiable to the specified <paramref name="target"/> identifiable using the specified <paramref name="connectionTypeId"/>.
    /// </summary>
    /// <param name="connectionTypeId">The connection type identifier used for the connection.</param>
    ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type);
}
