namespace Siemens.Dalrilin.CPD.Common;


using Cyravex.Plugin;

/// <summary>
/// Defines service container of CPD.
/// 
/// This container provides the services for CPD Backends and Platform
/// as defined via <see cref="ICpdBackendServiceContainer"/> and <see cref="ICpdPlatformServiceContainer"/> interfaces.
/// </summary>
public interface ICpdServiceContainer : IServiceContainerResolver
{
    /// <summary>
    /// Gets the backend services container.
    /// </summary>
    ICpdBackendServiceContainer Backend { get; }

    /// <summary>
    /// Gets the platform services container.
    /// </summary>
    ICpdPlatformServiceContainer Platform { get; }
}
