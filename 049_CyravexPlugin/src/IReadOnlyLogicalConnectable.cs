using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a logically connectable identifiable with read-only access.
/// </summary>
/// <remarks>
/// Logical connections will be deleted with their source or target object.
/// </remarks>
[PublicAPI]
public interface IReadOnlyLogicalConnectable
{
    /// <summary>
    /// Returns the <see cref="ILogicalConnection" />s of the specified <paramref name="connectionTypeId" />
    /// in which the current identifiable is involved.
    /// </summary>
    IEnumerable<ILogicalConnection> GetLogicalConnections(Guid connectionTypeId);

    /// <summary>
    /// Returns all <see cref="ILogicalConnection" />s in which the current identifiable is involved.
    /// </summary>
    IEnumerable<ILogicalConnection> GetLogicalConnections();
}
