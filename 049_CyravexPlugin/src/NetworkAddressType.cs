// Written from its callers (NetworkType, PluginNetworkType, 016 NetworkInterfaceAccessor, the plug-ins' network types):
// how the interfaces of a network are addressed.
namespace Cyravex.Plugin;

[PublicAPI]
public enum NetworkAddressType
{
    /// <summary>The interfaces carry no address.</summary>
    None,

    /// <summary>An IP address.</summary>
    Ip,

    /// <summary>A free text address.</summary>
    String,

    /// <summary>The interface type decides how it is addressed.</summary>
    InterfaceSpecific,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    IP
}

/// <summary>
///   The kind of a variant folder of the catalog.
/// </summary>
[PublicAPI]
public enum VariantType
{
    None,
    Siplus
}
