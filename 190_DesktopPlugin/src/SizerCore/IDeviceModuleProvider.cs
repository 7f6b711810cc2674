/*
 * Contracts for plugin module providers: Configure supplies an instance resolver and the backend
 * and platform service containers, GetProgramModules returns program modules, and device module
 * providers also report their device type.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore;

public interface IModuleProvider
{
    void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer);
    IEnumerable<PluginModule> GetProgramModules();
}

public interface IDeviceModuleProvider : IModuleProvider
{
    PluginDeviceType GetDeviceType();
}
