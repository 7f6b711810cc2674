using System.Runtime.Serialization;

namespace Cyravex.Plugin;

/// <summary>
///   Represents a settings object to save or load user settings
/// </summary>
[PublicAPI]
public interface IUserSettings
{
    /// <summary>
    ///   Gets a value from the settings by its key
    /// </summary>
    /// <param name="key">The key to look up the value</param>
    /// <typeparam name="TValue">The expected return value</typeparam>
    /// <returns>The value if found, or the default otherwise</returns>
    TValue GetValue<TValue>(string key);

    /// <summary>
    ///   Removes a setting by its key
    /// </summary>
    /// <param name="key">The key to the setting</param>
    void Remove(string key);

    /// <summary>
    ///   Sets a serializable value to a given settings key
    /// </summary>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(string key, ISerializable value);

    /// <summary>
    ///   Sets a string value to a given settings key
    /// </summary>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(string key, string value);

    /// <summary>
    ///   Sets a bool value to a given settings key
    /// </summary>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(string key, bool value);

    /// <summary>
    ///   Sets a int value to a given settings key
    /// </summary>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(string key, int value);

    /// <summary>
    ///   Sets a long value to a given settings key
    /// </summary>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(string key, long value);

    /// <summary>
    ///   Sets a double value to a given settings key
    /// </summary>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(string key, double value);

    /// <summary>
    ///   Removes a setting registered for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to remove the setting for</param>
    /// <param name="key">The key to the setting</param>
    void Remove(Guid pluginId, string key);

    /// <summary>
    ///   Sets a serializable value to a given settings key for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to save the setting for</param>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(Guid pluginId, string key, ISerializable value);

    /// <summary>
    ///   Sets a string value to a given settings key for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to save the setting for</param>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(Guid pluginId, string key, string value);

    /// <summary>
    ///   Sets a boolean value to a given settings key for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to save the setting for</param>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(Guid pluginId, string key, bool value);

    /// <summary>
    ///   Sets a int value to a given settings key for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to save the setting for</param>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(Guid pluginId, string key, int value);

    /// <summary>
    ///   Sets a long value to a given settings key for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to save the setting for</param>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(Guid pluginId, string key, long value);

    /// <summary>
    ///   Sets a double value to a given settings key for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to save the setting for</param>
    /// <param name="key">The key to set the value to</param>
    /// <param name="value">The value to set</param>
    void SetValue(Guid pluginId, string key, double value);

    /// <summary>
    ///   Gets a serializable value to a given settings key for a specific plugin
    /// </summary>
    /// <param name="pluginId">The plugin id to get the setting from</param>
    /// <param name="key">The key to load the value from</param>
    /// <returns>The current value</returns>
    public TValue GetValue<TValue>(Guid pluginId, string key) => default;
}
