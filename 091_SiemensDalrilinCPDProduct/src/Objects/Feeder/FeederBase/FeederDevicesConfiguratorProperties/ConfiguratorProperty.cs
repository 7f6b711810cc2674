/*
 * Immutable pairing of a PropertyInfo with its Locked flag; GetProperties returns these as its
 * result items.
 */
using Cyravex.Plugin.DeviceCreation;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;

public class ConfiguratorProperty
{
    public PropertyInfo PropertyInfo { get; }

    public bool Locked { get; }

    public ConfiguratorProperty(PropertyInfo propertyInfo, bool locked)
    {
        PropertyInfo = propertyInfo;
        Locked = locked;
    }
}
