/*
 * Contract resolving a sizer device type from a device type id string.
 */
using Shared.Common.Infrastructure.Commons.Enums;

namespace Shared.Common.PlugIn.TSTServices
{
    public interface ISizerDeviceTypeProvider
    {
        SizerDeviceType GetSizerDeviceType(string deviceTypeId);
    }
}
