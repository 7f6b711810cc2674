/*
 * A registry of network port types: two built-ins with fixed string ids plus plugin subclasses
 * added later, each found by its id through FromId.
 */
using System.Collections.Generic;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public class NetworkPortType
    {
        private static readonly Dictionary<string, NetworkPortType> Instances;

        private readonly string _id;

        static NetworkPortType()
        {
            IndustrialEthernetRj45 = new NetworkPortType("PlugType_IE_RJ45");
            ProfiBusRs485 = new NetworkPortType("PlugType_PB_RS485");

            Instances = new Dictionary<string, NetworkPortType>
            {
                { IndustrialEthernetRj45.Id, IndustrialEthernetRj45 },
                { ProfiBusRs485.Id, ProfiBusRs485 }
            };
        }

        private NetworkPortType(string id)
        {
            _id = id;
        }

        /// <summary>
        /// For subclasses. The private id stays null, so Id falls back to the overridden
        /// InternalId.
        /// </summary>
        internal NetworkPortType()
        {
        }

        internal string Id => InternalId ?? _id;

        public static NetworkPortType IndustrialEthernetRj45 { get; }

        internal virtual string InternalId { get; }

        public static NetworkPortType ProfiBusRs485 { get; }

        internal static NetworkPortType FromId(string id)
        {
            // Returns null for an id that was never registered.
            if (!Instances.ContainsKey(id))
            {
                return null;
            }

            return Instances[id];
        }

        internal static void RegisterInstance(NetworkPortType instance)
        {
            // A duplicate id leaves the first registered instance in place and drops the new one
            // without error.
            if (Instances.ContainsKey(instance.Id))
            {
                return;
            }

            Instances.Add(instance.Id, instance);
        }
    }
}
