// Written from its callers (016 PluginPersistentStorage.MakeBatchChanges and its listeners' notifications, the plug-ins
// that batch their storage changes): one change of a plug-in's persistent storage.
namespace Cyravex.Plugin;

/// <summary>
///   A change of the persistent storage: a value set or removed under an object, or the whole storage cleared.
/// </summary>
[PublicAPI]
public abstract class PersistentStorageChange
{
    protected PersistentStorageChange(string businessObjectId)
    {
        BusinessObjectId = businessObjectId;
    }

    /// <summary>The id of the object whose value changed; null for a global value or a clear.</summary>
    public string BusinessObjectId { get; }

    public static PersistentStorageChange SetValue(IReadOnlyAccessor accessor, string key, object value)
        => new PersistenStorageValueChange(key, value, accessor?.Id);

    public static PersistentStorageChange Remove(IReadOnlyAccessor accessor, string key)
        => new PersistentStorageRemoveChange(key, accessor?.Id);

    // The converter plug-in types (140) name the object by its id.
    public static PersistentStorageChange SetValue(string businessObjectId, string key, object value)
        => new PersistenStorageValueChange(key, value, businessObjectId);

    public static PersistentStorageChange Remove(string businessObjectId, string key)
        => new PersistentStorageRemoveChange(key, businessObjectId);

    public static PersistentStorageChange Clear()
        => new PersistentStorageClearChange();
}

[PublicAPI]
public class PersistentStorageRemoveChange : PersistentStorageChange
{
    internal PersistentStorageRemoveChange(string key, string businessObjectId) : base(businessObjectId)
    {
        Key = key;
    }

    public string Key { get; }
}

[PublicAPI]
public class PersistentStorageClearChange : PersistentStorageChange
{
    internal PersistentStorageClearChange() : base(null)
    {
    }
}
