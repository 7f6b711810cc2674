using Cyravex.Plugin;
using System;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Base class for all Plugin device types created by product specific plugins
/// </summary>
public abstract class CpdDeviceType : PluginDeviceType
{
    /// <summary>
    /// Object used for Graphical representation of the device type (i.e. in the placeholder list on the left)
    /// </summary>
    public override object Graphic { get; } = null;

    /// <summary>
    /// Creates the <see cref="PluginDeviceFactory"/> of this device type; none by default.
    /// </summary>
    public override PluginDeviceFactory CreateDeviceFactory()
    {
        // Returning null means this device type provides no factory; derived types override this
        // when they create devices.
        return null;
    }

    /// <summary>
    /// This function will provide the ElectricalDataProviders for the PluginDeviceType
    /// </summary>
    /// <param name="services">Service container</param>
    /// <returns>ElectricalDataProvider to be used</returns>
    public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
    {
        // Null means no electrical data provider; derived types override this to supply one.
        return null;
    }
}
