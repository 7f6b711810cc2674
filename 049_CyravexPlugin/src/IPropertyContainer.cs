using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a container of properties.
/// </summary>
[PublicAPI]
public interface IPropertyContainer : IReadOnlyPropertyContainer
{
    /// <summary>
    /// Removes the property. If the property is not set, no error is thrown.
    /// </summary>
    void RemoveProperty(string key);

    /// <summary>
    /// Sets the value of a property. The key must not exist.
    /// </summary>
    /// <remarks>
    /// Property keys cannot be the same as any App used in the UI (like UploadGenerator, DCatalog, etc.).
    /// </remarks>
    void SetProperty(string key, string value);
}
