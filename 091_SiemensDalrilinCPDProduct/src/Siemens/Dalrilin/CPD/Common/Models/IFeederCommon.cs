/*
 * Navigable view of a feeder with properties common to both standards: switching technology,
 * display name, load current, voltage, load feeder group, protection and switching devices, start
 * type, standard and load type. OverloadProtection is the only property that can be set through
 * this interface.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public interface IFeederCommon : INavigable
    {
        FeederSwitchingTechnology SwitchingTechnology { get; }
        string DisplayName { get; }
        double LoadCurrent { get; }
        double Voltage { get; }
        IReadOnlyGroup LoadFeederGroup { get; }
        CpdOverloadProtection OverloadProtection { get; set; }
        ICpdFeederDeviceProperties OverloadProtectionDevice { get; }
        Cyravex.Plugin.Product.LoadFeeder.ProtectionType ProtectionType { get; }
        ICpdFeederDeviceProperties ShortCircuitLimiterDevice { get; }
        ICpdFeederDeviceProperties ShortCircuitProtectionDevice { get; }
        Cyravex.Plugin.Product.LoadFeeder.StartType StartType { get; }
        IEnumerable<ICpdFeederDeviceProperties> SwitchingDevices { get; }
        Cyravex.Plugin.Product.LoadFeeder.ElectricalStandard Standard { get; }
        CpdElectricalLoadType LoadType { get; }
    }
}
