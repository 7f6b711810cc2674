using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Plugin;

/// <summary>
/// Contains all storages of the current project.
/// You can use this object to get access to storages. Storages are key-value tables where your plugin can store arbitrary data to persist it.
/// </summary>
[PublicAPI]
public interface IPersistentStorageContainer
{
    /// <summary>
    /// Gets all storages of you have been created in the project.
    /// The typed enumerable you can then iterate over uses LINQ expressions to load only neccessary properties. If you use no additional LINQ expressions, all propertys (but not values) are loaded necessarily.
    /// </summary>
    /// <returns>An enumerable to enumerate all storages..</returns>
    public IEnumerable<IPersistentStorage> GetAllStorages()
    {
        // The default implementation has no storages, so the sequence is empty.
        return Enumerable.Empty<IPersistentStorage>();
    }

    /// <summary>
    /// Gets a storage by its Id.
    /// </summary>
    /// <param name="id">The storages Id.</param>
    /// <returns>An instance of <see cref="IPersistentStorage"/> when the storage exits, otherwise null.</returns>
    IPersistentStorage GetStorage(Guid id);

    /// <summary>
    /// Determines whether a storage by its Id exits.
    /// </summary>
    /// <param name="id">The storages Id.</param>
    public bool HasStorage(Guid id)
    {
        // The default body always returns false, even when GetStorage would find the storage.
        return false;
    }

    /// <summary>
    /// Raised when the current storage changes. Subscribers should re-query storages afterwards.
    /// </summary>
    event EventHandler CurrentStorageChanged;
}
