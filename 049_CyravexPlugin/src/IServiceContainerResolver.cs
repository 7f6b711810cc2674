using JetBrains.Annotations;
using System;

namespace Cyravex.Plugin
{
    /// <summary>
    /// The ServiceResolver to get the backend services.
    /// </summary>
    [PublicAPI]
    public interface IServiceContainerResolver
    {
        /// <summary>
        /// Resolves the backend services for the given Plugin.
        /// </summary>
        /// <param name="pluginId">The Plugins ID</param>
        /// <returns></returns>
        IBackendServiceContainer ResolveFor(Guid pluginId);

        /// <summary>
        /// Resolves the platform services for the given Plugin.
        /// </summary>
        /// <param name="pluginId">Plugin ID</param>
        /// <returns></returns>
        IPlatformServiceContainer ResolvePlatformServicesFor(Guid pluginId) => default;
    }
}
