namespace Siemens.Dalrilin.CPD.Common;


using Cyravex.Plugin;

/// <summary>
/// Defines initializeable instance of CPD IPlatformServiceContainer.
/// </summary>
public interface ICpdPlatformServiceContainer : IPlatformServiceContainer
{
    /// <summary>
    /// Initializes the service container.
    /// </summary>
    /// <param name="platformServiceContainer">Container to be initialized with.</param>
    void Init(IPlatformServiceContainer platformServiceContainer);
}
