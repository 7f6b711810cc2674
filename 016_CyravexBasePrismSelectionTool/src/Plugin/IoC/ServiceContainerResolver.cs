/*
 * Stores the backend and platform service containers handed in by Inject, keyed by plugin id, and
 * hands them back on request. One Inject call writes both maps under the same id. A lookup for an
 * id that was never injected gives null rather than an exception.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.IoC;

public class ServiceContainerResolver : IServiceContainerResolverInjector, IServiceContainerResolver
{
    private readonly Dictionary<Guid, IBackendServiceContainer> _backendContainers = new Dictionary<Guid, IBackendServiceContainer>();

    private readonly Dictionary<Guid, IPlatformServiceContainer> _platformContainers = new Dictionary<Guid, IPlatformServiceContainer>();

    public void Inject(Guid pluginId, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
    {
        // These use indexer assignment rather than Add, so a second Inject for the same id
        // overwrites both entries instead of throwing.
        _backendContainers[pluginId] = backendServiceContainer;
        _platformContainers[pluginId] = platformServiceContainer;
    }

    public IBackendServiceContainer ResolveFor(Guid pluginId)
    {
        if (!_backendContainers.TryGetValue(pluginId, out var value))
        {
            return null;
        }
        return value;
    }

    public IPlatformServiceContainer ResolvePlatformServicesFor(Guid pluginId)
    {
        if (!_platformContainers.TryGetValue(pluginId, out var value))
        {
            return null;
        }
        return value;
    }
}
