using System.Collections.Generic;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Extensible enumeration of network kinds. Each kind has the address type its networks use.
    /// </summary>
    [PublicAPI]
    public class NetworkType
    {
        private static readonly Dictionary<string, NetworkType> Instances;

        private readonly string _id;

        static NetworkType()
        {
            // Each built-in pairs with its address kind. Ethernet uses IP, the 24 Volt and
            // DriveTrain kinds have no address, and the rest use strings.
            AsInterface = new NetworkType(nameof(AsInterface), NetworkAddressType.String);
            Dc24Volt = new NetworkType(nameof(Dc24Volt), NetworkAddressType.None);
            Dc24VoltRedundancy = new NetworkType(nameof(Dc24VoltRedundancy), NetworkAddressType.None);
            Ethernet = new NetworkType(nameof(Ethernet), NetworkAddressType.Ip);
            IoLink = new NetworkType(nameof(IoLink), NetworkAddressType.String);
            Profibus = new NetworkType(nameof(Profibus), NetworkAddressType.String);
            DriveTrain = new NetworkType(nameof(DriveTrain), NetworkAddressType.None);

            Instances = new Dictionary<string, NetworkType>
            {
                { AsInterface.Id, AsInterface },
                { Dc24Volt.Id, Dc24Volt },
                { Dc24VoltRedundancy.Id, Dc24VoltRedundancy },
                { Ethernet.Id, Ethernet },
                { IoLink.Id, IoLink },
                { Profibus.Id, Profibus },
                { DriveTrain.Id, DriveTrain }
            };
        }

        /// <summary>
        /// Runs the addressType constructor first, then sets the built-in id.
        /// </summary>
        private NetworkType(string id, NetworkAddressType addressType) : this(addressType)
        {
            _id = id;
        }

        /// <summary>
        /// Used by PluginNetworkType. The id comes from the overridden InternalId, because _id
        /// stays null here.
        /// </summary>
        internal NetworkType(NetworkAddressType addressType)
        {
            AddressType = addressType;
        }

        /// <summary>
        /// Gets the network address type of this device network.
        /// </summary>
        public NetworkAddressType AddressType { get; }

        /// <summary>
        /// Gets the built-in network type for AS-Interface networks.
        /// </summary>
        public static NetworkType AsInterface { get; }

        /// <summary>
        /// Gets the built-in network type for 24 Volt networks.
        /// </summary>
        public static NetworkType Dc24Volt { get; }

        /// <summary>
        /// Gets the built-in network type for redundant 24 Volt networks.
        /// </summary>
        public static NetworkType Dc24VoltRedundancy { get; }

        /// <summary>
        /// Gets the built-in network type for ethernet networks.
        /// </summary>
        public static NetworkType Ethernet { get; }

        /// <summary>
        /// Plugin types are keyed by their Guid string, built-ins by their property name.
        /// </summary>
        internal string Id => InternalId ?? _id;

        internal virtual string InternalId { get; }

        /// <summary>
        /// Gets the built-in network type for IO-Link networks.
        /// </summary>
        public static NetworkType IoLink { get; }

        /// <summary>
        /// Gets the built-in network type for the profitbus network.
        /// </summary>
        public static NetworkType Profibus { get; }

        /// <summary>
        /// Gets the built-in network type for the DriveTrain networks.
        /// </summary>
        public static NetworkType DriveTrain { get; }

        /// <summary>
        /// Returns null for an unknown id and does not throw.
        /// </summary>
        internal static NetworkType FromId(string id)
        {
            if (!Instances.ContainsKey(id))
            {
                return null;
            }

            return Instances[id];
        }

        /// <summary>
        /// Re-registering an existing id keeps the first instance. The dictionary is not
        /// synchronized.
        /// </summary>
        internal static void RegisterInstance(NetworkType instance)
        {
            if (!Instances.ContainsKey(instance.Id))
            {
                Instances.Add(instance.Id, instance);
            }
        }
    }
}
