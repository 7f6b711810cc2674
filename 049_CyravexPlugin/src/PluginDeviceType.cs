// Written from its callers (the device types of the plug-ins 089-091, 100-194, 270; 016's loaders, wrappers and
// repositories): the base class of the device types that a desktop plug-in brings.
using System.Globalization;

namespace Cyravex.Plugin;

/// <summary>
///   A device type that a plug-in adds to the program: its texts and icons, its program modules, its device factory
///   and its electrical and PROFINET data.
/// </summary>
[PublicAPI]
public abstract class PluginDeviceType : BasePluginDeviceType
{
    protected PluginDeviceType()
    {
    }

    /// <summary>The icon of the type (an image or an image path).</summary>
    public virtual object Graphic => null;

    /// <summary>The small icon of the type.</summary>
    public virtual object Thumbnail => null;

    /// <summary>The program modules that a device of this type shows.</summary>
    public virtual IEnumerable<ProgramModule> ProgramModules => Enumerable.Empty<ProgramModule>();

    public abstract string GetText(CultureInfo culture);

    /// <summary>The short text; the full text unless the type has one of its own.</summary>
    public virtual string GetShortText(CultureInfo culture) => GetText(culture);

    /// <summary>The description shown in the device details; the full text unless the type has one of its own.</summary>
    public virtual string GetDescription(CultureInfo culture) => GetText(culture);

    /// <summary>The sub-modules that the type adds below a module of the program.</summary>
    public virtual IEnumerable<ProgramModule> GetProgramModules(ProgramModule parent) => Enumerable.Empty<ProgramModule>();

    /// <summary>Null for a type whose devices are not built by a factory.</summary>
    public virtual PluginDeviceFactory CreateDeviceFactory() => null;

    /// <summary>The id under which the support portal (SIOS) finds this device type; a plug-in without one gives null.</summary>
    public virtual string GetSiosId() => null;

    /// <summary>Null for a type without electrical data.</summary>
    public virtual IElectricalDataProvider ElectricalDataProvider(IServiceContainer services) => null;

    /// <summary>The PROFINET roles of the devices; by default a device is neither IO device nor IO controller.</summary>
    public virtual IProfinetDataProvider ProfinetDataProvider() => new DefaultProfinetDataProvider();
}

/// <summary>
///   The picture of a device in the network view and its size.
/// </summary>
[PublicAPI]
public class PluginNetworkGraphicsInfo
{
    public object NetworkGraphics { get; set; }

    public System.Windows.Size NetworkGraphicsSize { get; set; }
}

/// <summary>
///   Supplied by a plug-in: the network pictures of its devices (null for a device it does not draw).
/// </summary>
[PublicAPI]
public abstract class PluginNetworkGraphicsProvider
{
    public abstract PluginNetworkGraphicsInfo GetNetworkGraphics(IReadOnlyDevice device);
}
