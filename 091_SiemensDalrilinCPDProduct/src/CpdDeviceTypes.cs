using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.HybridStarter;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Central access point of all device types provided by the CPD products
/// </summary>
public class CpdDeviceTypes
{
    /// <summary>
    /// Prevents direct instantiation.
    /// </summary>
    protected CpdDeviceTypes()
    {
    }

    /// <summary>
    /// DeviceType of an IEC ElectricalLoad
    /// </summary>
    public static PluginDeviceType ElectricalLoadIec { get; } = new ElectricalLoadIecDeviceType(null, null);

    /// <summary>
    /// DeviceType of a UL ElectricalLoad
    /// </summary>
    public static PluginDeviceType ElectricalLoadUl { get; } = new ElectricalLoadUlDeviceType(null, null);

    /// <summary>
    /// DeviceType of a UL Accessories in a feeder
    /// </summary>
    public static PluginDeviceType Accessories { get; } = AccessoriesDeviceType.ReferenceInstance;

    /// <summary>
    /// DeviceType of a main switch 3VA.
    /// </summary>
    public static PluginDeviceType MainSwitch3VA { get; } = new MainSwitch3VaDeviceType();

    /// <summary>
    /// DeviceType of a main switch 3LD.
    /// </summary>
    public static PluginDeviceType MainSwitch3LD { get; } = new MainSwitch3LdDeviceType();

    /// <summary>
    /// DeviceType of an IEC Fuse
    /// </summary>
    public static PluginDeviceType FuseIec { get; } = new FuseIecDeviceType((FuseIecConfigureModuleBase)null, (FuseIecArticleOverviewModuleBase)null, (FuseIecPropertiesModuleBase)null);

    /// <summary>
    /// DeviceType of a hybrid starter navigation.
    /// </summary>
    public static PluginDeviceType HybridStarterNavigation { get; } = new HybridStarterNavigationDeviceType(null);
}
