using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's entry point for navigation.
/// </summary>
[PublicAPI]
public interface INavigationService
{
    /// <summary>
    /// Hides the specified <paramref name="module"/>.
    /// </summary>
    /// <param name="module">The plugin module SideBar to hide.</param>
    void Hide(SideBarPluginModule module);
    
    /// <summary>
    /// Navigates to the current plugin's default sub module with the specified <paramref name="navigable"/>.
    /// </summary>
    void Navigate(INavigable navigable);

    
    /// <summary>
    /// Navigates to the current plugin's specified sub module <paramref name="moduleId"/> with the specified <paramref name="navigable"/>.
    /// </summary>
    void Navigate(INavigable navigable, string moduleId);
    
    /// <summary>
    /// Navigates to the target device with the current plugin's default sub module and the specified <paramref name="navigable"/>.
    /// </summary>
    void Navigate(INavigable navigable, ProgramModule module);
    
    /// <summary>
    /// Navigates to the specified <paramref name="targetId"/>. 
    /// Provide device identifier for device module and empty identifier for global module.
    /// </summary>
    /// <remarks>
    /// The target device module must share the same plugin as the current module.
    /// </remarks>
    void Navigate(string targetId);
    
    /// <summary>
    /// Navigates to the specified <paramref name="targetId"/> with the specified <paramref name="moduleId"/>.
    /// </summary>
    void Navigate(string targetId, string moduleId);
    
    /// <summary>
    /// Navigates to the specified <paramref name="device"/>.
    /// </summary>
    void Navigate(IReadOnlyDevice device);

    /// <summary>
    /// Navigates to the specified <paramref name="deviceId"/> with the provided <paramref name="module"/>.
    /// </summary>
    void Navigate(string deviceId, ProgramModule module);


    /// <summary>
    /// Navigates to the specified <paramref name="device"/> with the specified <paramref name="moduleId"/>.
    /// </summary>
    void Navigate(IReadOnlyDevice device, string moduleId);

    /// <summary>
    /// Navigates to the specified <paramref name="device"/> with the specified <paramref name="module"/>.
    /// </summary>
    void Navigate(IReadOnlyDevice device, ProgramModule module);

    /// <summary>
    /// Navigates to the specified <paramref name="group"/>.
    /// </summary>
    void Navigate(IReadOnlyGroup group);
    
    /// <summary>
    /// Navigates to the specified <paramref name="group"/>.
    /// </summary>
    void Navigate(IReadOnlyExtensibleGroup group);

    /// <summary>
    /// Navigates to the specified <paramref name="group"/>.
    /// </summary>
    void Navigate(IReadOnlyExtensibleGroup group, ProgramModule module);

    /// <summary>
    /// Navigates to or sets focus on the current plugin's specified <paramref name="module" />.
    /// </summary>
    void Navigate(GeneralPluginModule module);

    /// <summary>
    /// Navigates to or sets focus on the specified <paramref name="module" />.
    /// </summary>
    void Navigate(GlobalProgramModule module);

    /// <summary>
    /// Navigates to or sets focus on the current plugin's specified <paramref name="module" />.
    /// </summary>
    void Navigate(SideBarPluginModule module);

    /// <summary>
    /// Navigates to the provided navigation plugin <paramref name="module"/>.
    /// </summary>
    void Navigate(PluginSubModule module);
}
