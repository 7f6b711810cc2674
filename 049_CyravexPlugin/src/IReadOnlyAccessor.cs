using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of an identifiable.
/// </summary>
[PublicAPI]
public interface IReadOnlyAccessor : IReadOnlyLogicalConnectable
{
    /// <summary>
    /// Gets the unique identifier of the identifiable.
    /// </summary>
    string Id { get; }

    /// <summary>
    /// Returns the name of an identifiable. In case the native name is null or empty, the text associated with <see cref="TextId"/> is returned.
    /// </summary>
    string GetName();
}
