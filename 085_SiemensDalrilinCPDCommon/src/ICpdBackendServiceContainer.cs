// Missing type of this part, written from its callers, beside ICpdPlatformServiceContainer.
namespace Siemens.Dalrilin.CPD.Common;


using Cyravex.Plugin;

/// <summary>
/// Defines initializeable instance of CPD IBackendServiceContainer.
/// </summary>
public interface ICpdBackendServiceContainer : IBackendServiceContainer
{
    /// <summary>
    /// Initializes the service container.
    /// </summary>
    /// <param name="backendServiceContainer">Container to be initialized with.</param>
    void Init(IBackendServiceContainer backendServiceContainer);
}
