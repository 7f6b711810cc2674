/*
 * Contract giving two domain lookups: sizer device type to cloud plug-in device type, and string
 * key to sizer device type.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Enums;

namespace Shared.Common.PlugIn.Factories;

public interface IDomainDeviceTypeFactory
{
    Dictionary<SizerDeviceType, CloudPluginDeviceType> GetDeviceTypesFromDomain();

    Dictionary<string, SizerDeviceType> GetSizerDeviceTypesFromDomain();
}
