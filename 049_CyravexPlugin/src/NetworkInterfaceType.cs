/*
 * An extensible set of network interface types: seven built-in singletons plus plugin subclasses,
 * each looked up by a string id in a shared registry. A second table lists which interface types
 * each built-in network type accepts, and IsCompatible consults that table.
 */
using System.Collections.Generic;

namespace Cyravex.Plugin;

[PublicAPI]
public class NetworkInterfaceType
{
    private static readonly Dictionary<string, NetworkInterfaceType> Instances;

    /// <summary>
    /// Maps built-in network types to the interface types they accept; a network type missing from
    /// this map accepts any interface type.
    /// </summary>
    private static readonly Dictionary<NetworkType, ISet<NetworkInterfaceType>> CompatibleNetworkTypes;

    private readonly string _id;

    static NetworkInterfaceType()
    {
        // The instances must exist before either dictionary is built, because the dictionary
        // initializers read them and their Id.
        AsInterface = new NetworkInterfaceType(nameof(AsInterface));
        Dc24Volt = new NetworkInterfaceType(nameof(Dc24Volt));
        Dc24VoltRedundancy = new NetworkInterfaceType(nameof(Dc24VoltRedundancy));
        Ethernet = new NetworkInterfaceType(nameof(Ethernet));
        IoLink = new NetworkInterfaceType(nameof(IoLink));
        Profibus = new NetworkInterfaceType(nameof(Profibus));
        Profinet = new NetworkInterfaceType(nameof(Profinet));
        CompatibleNetworkTypes = new Dictionary<NetworkType, ISet<NetworkInterfaceType>>
        {
            {NetworkType.AsInterface, new HashSet<NetworkInterfaceType> {AsInterface}},
            {NetworkType.Dc24Volt, new HashSet<NetworkInterfaceType> {Dc24Volt}},
            {NetworkType.Dc24VoltRedundancy, new HashSet<NetworkInterfaceType> {Dc24VoltRedundancy}},
            {NetworkType.Ethernet, new HashSet<NetworkInterfaceType> {Ethernet, Profinet}},
            {NetworkType.IoLink, new HashSet<NetworkInterfaceType> {IoLink}},
            {NetworkType.Profibus, new HashSet<NetworkInterfaceType> {Profibus}}
        };

        Instances = new Dictionary<string, NetworkInterfaceType>
        {
            {AsInterface.Id, AsInterface},
            {Dc24Volt.Id, Dc24Volt},
            {Dc24VoltRedundancy.Id, Dc24VoltRedundancy},
            {Ethernet.Id, Ethernet},
            {IoLink.Id, IoLink},
            {Profibus.Id, Profibus},
            {Profinet.Id, Profinet}
        };
    }

    private NetworkInterfaceType(string id)
    {
        _id = id;
    }

    /// <summary>
    /// Used by subclasses. It leaves the private id null, so such types are identified only through
    /// InternalId.
    /// </summary>
    internal NetworkInterfaceType()
    {
    }

    public static NetworkInterfaceType AsInterface { get; set; }

    public static NetworkInterfaceType Dc24Volt { get; set; }

    public static NetworkInterfaceType Dc24VoltRedundancy { get; set; }

    public static NetworkInterfaceType Ethernet { get; set; }

    /// <summary>
    /// Built-in types do not override InternalId, so their id is the property name, for example
    /// "Profinet"; plugin types override InternalId instead.
    /// </summary>
    internal string Id => InternalId ?? _id;

    internal virtual string InternalId { get; }

    public static NetworkInterfaceType IoLink { get; set; }

    public static NetworkInterfaceType Profibus { get; set; }

    public static NetworkInterfaceType Profinet { get; set; }

    internal static NetworkInterfaceType FromId(string id)
    {
        // An unknown id yields null rather than throwing.
        if (!Instances.ContainsKey(id))
        {
            return null;
        }

        return Instances[id];
    }

    internal virtual bool IsCompatible(NetworkType networkType)
    {
        CompatibleNetworkTypes.TryGetValue(networkType, out var interfaces);
        // Examples: an Ethernet network accepts both Ethernet and Profinet interfaces, a Profibus
        // network rejects Profinet, and DriveTrain, which is not in the map, accepts every type.
        // Set membership uses reference equality, because this class does not override Equals.
        return interfaces == null || interfaces.Contains(this);
    }

    internal static void RegisterInstance(NetworkInterfaceType instance)
    {
        // The first instance registered under an id is kept, and later ones with the same id are
        // ignored without error, so FromId goes on returning the first.
        if (Instances.ContainsKey(instance.Id))
        {
            return;
        }

        Instances.Add(instance.Id, instance);
    }
}
