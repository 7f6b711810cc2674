/*
 * Contract for naming sizer devices and groups: the Id methods take only the type, while the name
 * methods also take the parent group.
 */
using Shared.Common.Infrastructure.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.PlugIn.Providers.Abstractions;

public interface ISizerObjectNamingProvider
{
    string GetDeviceNameId(SizerDeviceType sizerDeviceType);
    
    string GetDeviceName(SizerGroup parentGroup, SizerDeviceType sizerDeviceType);
    
    string GetGroupNameId(SizerGroupType sizerGroupType);
    
    string GetGroupName(SizerGroup parentGroup, SizerGroupType sizerGroupType);

    /// <summary>
    /// Builds a name from a parent group and a caller-supplied string.
    /// </summary>
    string CreateName(SizerGroup parentGroup, string name);
}
