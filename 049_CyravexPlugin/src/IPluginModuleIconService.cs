namespace Cyravex.Plugin;

/// <summary>
/// Interface for registering module icons.
/// </summary>
public interface IPluginModuleIconService
{
    /// <summary>
    /// Registers a module icon for a specific plugin module.
    /// </summary>
    void RegisterIcon(PluginModuleIcon icon);
}
