/*
 * Maps a device type id to a new filter object on every call. Matching is exact and case
 * sensitive. Any unlisted id, including null, falls to DevicePropertyFilterDefault, which applies
 * only the base rules.
 */
using Cyravex.Business.App;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;


namespace Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;

public class DevicePropertyFilterFactory : IDevicePropertyFilterFactory
{
    /// <summary>
    /// Two ids share DevicePropertyFilterLogo and three share DevicePropertyFilterSinumerik. The
    /// latter receives the IsAspNetApplication flag, read from the service locator each time one is
    /// built.
    /// </summary>
    public IDevicePropertyFilter GetDevicePropertyFilter(string deviceTypeId) => deviceTypeId switch
    {
        "ET200_M" => new DevicePropertyFilterEt200M(),
        "ET200_S" => new DevicePropertyFilterEt200S(),
        "ET200_MP" => new DevicePropertyFilterEt200Mp(FeatureFlags.Service),
        "S7_300" => new DevicePropertyFilterS7300(),
        "S7_1500" => new DevicePropertyFilterS71500(),
        "ET200_SP" => new DevicePropertyFilterEt200Sp(),
        "S7_1200" => new DevicePropertyFilterS71200(),
        "ET200_ISP" => new DevicePropertyFilterLogo(),
        "LOGO8" => new DevicePropertyFilterLogo(),
        "S7_400" => new DevicePropertyFilterS7400(),
        "ET200_BL" => new DevicePropertyFilterEt200Bl(),
        "SinumerikMc" => new DevicePropertyFilterSinumerik(ServiceLocator.Current.GetInstance<IApplicationMode>().IsAspNetApplication),
        "SinumerikOne" => new DevicePropertyFilterSinumerik(ServiceLocator.Current.GetInstance<IApplicationMode>().IsAspNetApplication),
        "Sinumerik808DAdvanced" => new DevicePropertyFilterSinumerik(ServiceLocator.Current.GetInstance<IApplicationMode>().IsAspNetApplication),
        _ => new DevicePropertyFilterDefault()
    };
}
