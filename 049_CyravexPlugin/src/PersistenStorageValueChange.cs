namespace Cyravex.Plugin;

/// <summary>
/// Encapsulates a change to a value of an <see cref="IPersistentStorage"/>.
/// </summary>
[PublicAPI]
public class PersistenStorageValueChange : PersistentStorageChange
{
    /// <summary>
    /// Created only inside the assembly. New is set afterwards, so it reads false until then.
    /// </summary>
    internal PersistenStorageValueChange(string key, object value, string businessObjectId) : base(businessObjectId)
    {
        Key = key;
        // A null value means the key was removed.
        Value = value;
    }

    /// <summary>
    /// The key identifiing the <see cref="PersistenStorageValue"/>.
    /// </summary>
    public string Key { get; }

    /// <summary>
    /// Indicates if a new value has been persisted or an existing has be updated.
    /// </summary>
    public bool New { get; internal set; }

    /// <summary>
    /// The new value. If the <see cref="PersistenStorageValue"/> got removed the value is null.
    /// </summary>
    public object Value { get; }
}
