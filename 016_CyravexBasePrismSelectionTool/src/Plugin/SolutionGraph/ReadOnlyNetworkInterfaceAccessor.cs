/*
 * Read-only view of a network interface node that exposes its address, its types, its owning
 * article and its ports. One stored NetworkType id feeds both NetworkType and
 * NetworkInterfaceType, each mapped through its own FromId. Equality is based on the wrapped
 * interface, while Compare goes through NetworkInterfaceStructureComparer.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Plugin;
using Validate = Cyravex.Plugin.Validate;
using NetworkInterfaceType = Cyravex.Plugin.NetworkInterfaceType;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class ReadOnlyNetworkInterfaceAccessor : ReadOnlyAccessorBase, IReadOnlyNetworkInterface
    {
        protected internal readonly NetworkInterface NetworkInterface;
        protected readonly PropertyContainer Properties;

        internal ReadOnlyNetworkInterfaceAccessor(IGraphAccessorServices graphServices, NetworkInterface networkInterface)
            : base(graphServices, networkInterface)
        {
            Validate.NotNull(networkInterface, "networkInterface");
            NetworkInterface = networkInterface;
            Properties = new PropertyContainer(NetworkInterface);
        }

        protected bool Equals(ReadOnlyNetworkInterfaceAccessor other)
        {
            return Equals(NetworkInterface, other.NetworkInterface);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            ReadOnlyNetworkInterfaceAccessor another = obj as ReadOnlyNetworkInterfaceAccessor;
            // Because another is typed ReadOnlyNetworkInterfaceAccessor, this call binds to the
            // protected overload above, which compares the wrapped interfaces.
            return another != null &&
                   Equals(another);
        }

        public override int GetHashCode()
        {
            return NetworkInterface.GetHashCode();
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            return Properties.GetAllProperties();
        }

        public NetworkAddress Address
        {
            get
            {
                // The address form follows the network type. Ip builds an IpNetworkAddress from
                // the address and subnet mask, and String builds a StringNetworkAddress from the
                // address alone. A null NetworkType, or any other address type, yields null.
                switch (NetworkType?.AddressType)
                {
                    case NetworkAddressType.Ip:
                        return new IpNetworkAddress(NetworkInterface.Address, NetworkInterface.SubnetMask);
                    case NetworkAddressType.String:
                        return new StringNetworkAddress(NetworkInterface.Address);
                }
                return null;
            }
        }

        public NetworkInterfaceType NetworkInterfaceType
        {
            get { return NetworkInterfaceType.FromId(NetworkInterface.NetworkType); }
        }

        public NetworkType NetworkType
        {
            get { return NetworkType.FromId(NetworkInterface.NetworkType); }
        }

        public bool Compare(IReadOnlyNetworkInterface networkInterface)
        {
            var nif = new NetworkInterfaceStructureComparer();
            // Compares through the structure comparer rather than by wrapped object as Equals
            // does.
            return nif.Equals(this, networkInterface);
        }

        public IReadOnlyArticle GetArticle()
        {
            var article = NetworkHelper.GetArticleForNetworkInterface(GraphServices.SolutionGraph, NetworkInterface);
            // When NetworkHelper finds no article for the interface, null is returned instead of
            // an accessor.
            if (null == article)
            {
                return null;
            }

            return new ReadOnlyArticleAccessor(GraphServices, article);
        }

        /// <summary>
        /// An iterator: NetworkHelper is called when enumeration starts, and each enumeration
        /// creates fresh port accessors.
        /// </summary>
        public IEnumerable<IReadOnlyNetworkPort> GetNetworkPorts()
        {
            var ports = NetworkHelper.GetPorts(GraphServices.SolutionGraph, NetworkInterface);
            foreach (var port in ports)
            {
                yield return new ReadOnlyNetworkPortAccessor(GraphServices, port);
            }
        }

        public string GetProperty(string key)
        {
            return Properties.GetProperty(key);
        }
    }
}
