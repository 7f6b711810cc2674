using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// A set of services for interacting with the platform.
/// </summary>
/// <remarks>
/// Provides access to platform services for navigation, messaging, and popups.
/// </remarks>
[PublicAPI]
public interface IPlatformServiceContainer
{
    /// <summary>
    /// Gets the navigation service.
    /// </summary>
    /// <returns>An instance of <see cref="INavigationService" />.</returns>
    public INavigationService NavigationService { get; }

    /// <summary>
    /// Gets the popup service.
    /// </summary>
    public IPluginPopupService PopupService { get; }

    /// <summary>
    /// Gets the message viewer service.
    /// </summary>
    /// <returns>An instance of <see cref="IMessageViewer" />.</returns>
    public IMessageViewer MessageViewer { get; }
}
