namespace Cyravex.Base.Prism.SelectionTool.Plugin.IoC
{
    using System;
    using Cyravex.Plugin;

    /// <summary>
    /// Resolver into which the host injects the shared backend and platform containers of one
    /// plugin, identified by its plugin id.
    /// </summary>
    public interface IServiceContainerResolverInjector : IServiceContainerResolver
    {
        /// <summary>
        /// Shares Backend- and PlatformServiceContainerresolver.
        /// </summary>
        /// <param name="pluginId">Shared for this plugin id.</param>
        /// <param name="backendServiceContainer">Shared <see cref="IBackendServiceContainer"/>.</param>
        /// <param name="platformServiceContainer">Shared <see cref="IPlatformServiceContainer"/>.</param>
        void Inject(Guid pluginId, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer);
    }
}
