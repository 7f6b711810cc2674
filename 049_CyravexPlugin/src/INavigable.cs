using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Used by plugins to navigate inside Cyravex.
/// </summary>
[PublicAPI]
public interface INavigable
{
    /// <summary>
    /// Request navigation
    /// </summary>
    void NavigateTo(INavigationService navigationService);
}
