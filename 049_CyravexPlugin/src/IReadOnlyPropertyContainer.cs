using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a container of properties.
/// </summary>
[PublicAPI]
public interface IReadOnlyPropertyContainer
{
    /// <summary>
    /// Gets a list of all properties.
    /// </summary>
    IEnumerable<KeyValuePair<string, string>> GetAllProperties();

    /// <summary>
    /// The value of a given property. Returns null if the property doesn't exist.
    /// </summary>
    string? GetProperty(string key);
}
