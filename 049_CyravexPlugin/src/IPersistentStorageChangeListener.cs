using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Interface for persistent storage change listeners.
/// </summary>
[PublicAPI]
public interface IPersistentStorageChangeListener
{
    /// <summary>
    /// Called when changes to the persistent storage occur.
    /// </summary>
    void OnChanges(IEnumerable<PersistentStorageChange> changes);
}
