using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Interface for persistent storage operations within the plugin system.
    /// </summary>
    [PublicAPI]
    public interface IPersistentStorage
    {
        /// <summary>
        /// Clears all stored data from the persistent storage.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets all identifiers of business objects currently stored in the persistent storage.
        /// </summary>
        /// <returns>An enumerable collection of business object identifiers.</returns>
        IEnumerable<string> GetBusinessObjectIds();

        /// <summary>
        /// Retrieves the value associated with the given key for the specified business object.
        /// </summary>
        TValue GetValue<TValue>(IReadOnlyAccessor businessObject, string key);

        /// <summary>
        /// Retrieves the value associated with the given key for the business object identified by the specified object ID.
        /// </summary>
        TValue GetValue<TValue>(string objectId, string key);

        /// <summary>
        /// Retrieves the value associated with the given key.
        /// </summary>
        TValue GetValue<TValue>(string key);

        /// <summary>
        /// Determines whether a value exists for the specified key in the storage of the given business object.
        /// </summary>
        bool HasValue(IReadOnlyAccessor businessObject, string key);

        /// <summary>
        /// Determines whether a value exists for the specified key in the storage of the business object identified by <paramref name="objectId"/>.
        /// </summary>
        bool HasValue(string objectId, string key);

        /// <summary>
        /// Determines whether a value exists for the specified key in the storage.
        /// </summary>
        bool HasValue(string key);

        /// <summary>
        /// Applies multiple changes (set or remove operations) to the persistent storage in a batch operation.
        /// </summary>
        void MakeBatchChanges(IEnumerable<PersistentStorageChange> changes);

        /// <summary>
        /// Registers a listener to monitor global changes to the persistent storage.
        /// </summary>
        void RegisterChangeListener(IPersistentStorageChangeListener listener);

        /// <summary>
        /// Registers a listener to monitor changes for key-value pairs of the provided business object.
        /// </summary>
        void RegisterChangeListener(IPersistentStorageChangeListener listener, IReadOnlyAccessor businessObject);

        /// <summary>
        /// Registers a listener to monitor changes for the business object identified by the specified <paramref name="objectId"/>.
        /// </summary>
        void RegisterChangeListener(IPersistentStorageChangeListener listener, string objectId);

        /// <summary>
        /// Removes a key from the storage using a business object as context.
        /// </summary>
        void Remove(IReadOnlyAccessor businessObject, string key);

        /// <summary>
        /// Removes the value associated with the specified key in the storage of the business object identified by the provided object ID.
        /// </summary>
        void Remove(string objectId, string key);

        /// <summary>
        /// Removes the value associated with the specified <paramref name="key"/> from the storage.
        /// </summary>
        void Remove(string key);

        /// <summary>
        /// Sets a value for the given key within the storage of the provided business object.
        /// </summary>
        void SetValue(IReadOnlyAccessor businessObject, string key, ISerializable value);

        /// <summary>
        /// Sets a value for the given key within the storage of the provided business object.
        /// </summary>
        void SetValue(string objectId, string key, ISerializable value);

        /// <summary>
        /// Sets a value for the given key within the storage of the provided business object.
        /// </summary>
        void SetValue(string key, ISerializable value);

        /// <summary>
        /// Sets a string value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(IReadOnlyAccessor businessObject, string key, string value);

        /// <summary>
        /// Sets a string value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(string objectId, string key, string value);

        /// <summary>
        /// Sets a string value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(string key, string value);

        /// <summary>
        /// Sets a boolean value for the given key within the storage of the provided business object.
        /// </summary>
        void SetValue(IReadOnlyAccessor businessObject, string key, bool value);

        /// <summary>
        /// Sets a boolean value for the given key within the storage of the provided business object.
        /// </summary>
        void SetValue(string objectId, string key, bool value);

        /// <summary>
        /// Sets a boolean value for the given key within the storage of the provided business object.
        /// </summary>
        void SetValue(string key, bool value);

        /// <summary>
        /// Sets an integer value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(IReadOnlyAccessor businessObject, string key, int value);

        /// <summary>
        /// Sets an integer value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(string objectId, string key, int value);

        /// <summary>
        /// Sets an integer value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(string key, int value);

        /// <summary>
        /// Sets a long integer value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(IReadOnlyAccessor businessObject, string key, long value);

        /// <summary>
        /// Sets a long integer value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(string objectId, string key, long value);

        /// <summary>
        /// Sets a long integer value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(string key, long value);

        /// <summary>
        /// Sets a double-precision floating-point value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(IReadOnlyAccessor businessObject, string key, double value);

        /// <summary>
        /// Sets a double value for the given key within the storage of the provided business object.
        /// </summary>
        void SetValue(string objectId, string key, double value);

        /// <summary>
        /// Sets a double-precision floating-point value for the specified key within the storage of the provided business object.
        /// </summary>
        void SetValue(string key, double value);

        /// <summary>
        /// Attempts to retrieve a value associated with the provided key for a specific business object.
        /// </summary>
        bool TryGetValue<TValue>(IReadOnlyAccessor businessObject, string key, out TValue value);

        /// <summary>
        /// Attempts to retrieve a value associated with the provided key for a specific business object by its identifier.
        /// </summary>
        bool TryGetValue<TValue>(string objectId, string key, out TValue value);

        /// <summary>
        /// Attempts to retrieve a value associated with the provided key for a specific plugin identifier.
        /// </summary>
        bool TryGetValue<TValue>(string key, out TValue value);

        /// <summary>
        /// Unregister the specified change listener.
        /// </summary>
        void UnregisterChangeListener(IPersistentStorageChangeListener listener);
    }
}
