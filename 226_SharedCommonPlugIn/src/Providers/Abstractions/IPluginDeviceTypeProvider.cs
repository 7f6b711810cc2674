/*
 * Contract exposing one cloud plug-in device type through GetDeviceType.
 */
using Cyravex.Plugin;

namespace Shared.Common.PlugIn.Providers.Abstractions;

public interface IPluginDeviceTypeProvider
{
    CloudPluginDeviceType GetDeviceType();
}
