/*
 * Extends IPluginDeviceTypeProvider to resolve a cloud plug-in device type from either a device
 * type id string or a sizer device type.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Enums;

namespace Shared.Common.PlugIn.TSTServices;

public interface ISizerPluginDeviceTypeProvider: IPluginDeviceTypeProvider
{
    CloudPluginDeviceType GetCloudPluginDeviceType(string deviceTypeId);

    CloudPluginDeviceType GetCloudPluginDeviceType(SizerDeviceType sizerDeviceType);
}
