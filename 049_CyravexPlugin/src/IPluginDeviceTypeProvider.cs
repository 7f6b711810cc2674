namespace Cyravex.Plugin;

/// <summary>
/// Provides <see cref="CloudPluginDeviceType" />s to the platform.
/// </summary>
public interface IPluginDeviceTypeProvider
{
    /// <summary>
    /// Gets the list of device types.
    /// </summary>
    IEnumerable<CloudPluginDeviceType> GetDeviceTypes();
}
