/*
 * Holds a backend and a platform service container and hands them out through Backend and
 * Platform, while per-plugin lookups by Guid go to a separate resolver. The two sets of services
 * are independent: ResolveFor does not consult Backend, and only the three-argument constructor
 * sets the resolver.
 */
using Cyravex.Plugin;
using System;
namespace Siemens.Dalrilin.CPD.Common
{
    public class CpdServiceContainer : ICpdServiceContainer, IServiceContainerResolver
    {
        private readonly ICpdBackendServiceContainer m_BackendServiceContainer;
        private readonly ICpdPlatformServiceContainer m_PlatformServiceContainer;
        /// <summary>
        /// Stays null when the two-argument constructor is used; only ResolveFor and
        /// ResolvePlatformServicesFor read it, so those need the three-argument constructor.
        /// </summary>
        private readonly IServiceContainerResolver m_ServiceContainerResolver;
        public CpdServiceContainer(ICpdBackendServiceContainer backendServiceContainer,
            ICpdPlatformServiceContainer platformServiceContainer)
        {
            m_BackendServiceContainer = backendServiceContainer;
            m_PlatformServiceContainer = platformServiceContainer;
        }
        public CpdServiceContainer(ICpdBackendServiceContainer backendServiceContainer,
            ICpdPlatformServiceContainer platformServiceContainer,
            IServiceContainerResolver serviceContainerResolver)
        {
            m_BackendServiceContainer = backendServiceContainer;
            m_PlatformServiceContainer = platformServiceContainer;
            m_ServiceContainerResolver = serviceContainerResolver;
        }
        /// <summary>
        /// The result comes only from the resolver given at construction, with no caching here.
        /// </summary>
        public IBackendServiceContainer ResolveFor(Guid pluginId)
        {
            return m_ServiceContainerResolver.ResolveFor(pluginId);
        }
        public IPlatformServiceContainer ResolvePlatformServicesFor(Guid pluginId)
        {
            return m_ServiceContainerResolver.ResolvePlatformServicesFor(pluginId);
        }
        public ICpdBackendServiceContainer Backend { get { return m_BackendServiceContainer; } }
        public ICpdPlatformServiceContainer Platform { get { return m_PlatformServiceContainer; } }
    }
}
