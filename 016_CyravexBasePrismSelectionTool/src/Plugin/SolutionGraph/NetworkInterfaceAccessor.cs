/*
 * Exposes a model NetworkInterface to plugins as a writable INetworkInterface on top of the
 * read-only accessor. Writes go straight to the model object or to the solution graph held by
 * GraphServices. These writes cover the address, the network type, ports, properties, the name and
 * logical connections. Article and port lookups are wrapped in accessors.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Plugin;
using INetworkInterface = Cyravex.Plugin.INetworkInterface;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class NetworkInterfaceAccessor : ReadOnlyNetworkInterfaceAccessor, INetworkInterface
    {
        private readonly ArticleAccessorFactory _articleAccessorFactory;

        public NetworkInterfaceAccessor(IGraphAccessorServices graphServices, NetworkInterface networkInterface) :
            base(graphServices, networkInterface)
        {
            // The factory shares the same graph services, so article accessors returned by
            // GetArticle work on the same graph.
            _articleAccessorFactory = new(graphServices);
        }

        /// <summary>
        /// Ports are fetched once, when enumeration starts, and each port is wrapped as it is
        /// yielded.
        /// </summary>
        public IEnumerable<INetworkPort> GetNetworkPorts()
        {
            var ports = NetworkHelper.GetPorts(GraphServices.SolutionGraph, NetworkInterface);

            foreach (var port in ports)
            {
                yield return new NetworkPortAccessor(GraphServices, port);
            }
        }

        public new NetworkAddress Address
        {
            get => base.Address;
            set
            {
                // The accepted value depends on the network type's address type. IP needs an
                // IpNetworkAddress, which is stored as separate address and subnet mask strings.
                // String needs a StringNetworkAddress. None always throws. Any other address type
                // leaves the interface unchanged.
                switch (NetworkType.AddressType)
                {
                    case NetworkAddressType.IP:

                        if (value is IpNetworkAddress address)
                        {
                            NetworkInterface.Address    = address.Address.ToString();
                            NetworkInterface.SubnetMask = address.SubnetMask.ToString();
                        }
                        else
                        {
                            throw new ArgumentException("NetworkType uses IP-Addresses");
                        }

                        break;
                    case NetworkAddressType.String:
                        if (value is StringNetworkAddress stringAddress)
                        {
                            NetworkInterface.Address = stringAddress.Address;
                        }
                        else
                        {
                            throw new ArgumentException("NetworkType uses String Addresses");
                        }

                        break;
                    case NetworkAddressType.None:
                        throw new InvalidOperationException("NetworkType does not support network addresses");
                    default:
                        break;
                }
            }
        }

        NetworkType INetworkInterface.NetworkType
        {
            get => NetworkType;
            // The setter stores only the type's Id on the model interface, while the getter
            // returns the inherited NetworkType.
            set => NetworkInterface.NetworkType = value.Id;
        }

        public INetworkPort CreateNetworkPort(NetworkPortDefinition definition)
        {
            // NotNull is given the parameter name, so a null definition is reported under that
            // name.
            Validate.NotNull(definition, nameof(definition));

            // The port is built from the interface and the definition, then added to the graph.
            // The returned accessor wraps the same port object.
            var port = NetworkDefinitionsFactory.CreatePort(NetworkInterface, definition);
            NetworkHelper.AddPorts(GraphServices.SolutionGraph, NetworkInterface, port.Yield());
            return new NetworkPortAccessor(GraphServices, port);
        }

        IArticle INetworkInterface.GetArticle()
        {
            var article = NetworkHelper.GetArticleForNetworkInterface(GraphServices.SolutionGraph, NetworkInterface);

            // Null means the graph has no article for this interface. Callers get null rather than
            // an accessor.
            if (null == article)
            {
                return null;
            }

            return _articleAccessorFactory.GetArticleAccessor(article);
        }

        public void RemoveNetworkPort(IReadOnlyNetworkPort networkPort)
        {
            Validate.NotNull(networkPort, nameof(networkPort));

            // Only ports that came from this layer's accessors can be removed. Any other
            // INetworkPort implementation is silently ignored.
            if (networkPort is not ReadOnlyNetworkPortAccessor network)
            {
                return;
            }

            GraphServices.SolutionGraph.Remove(network.Port);
        }

        public IProfinetConnection ProfinetConnection()
        {
            // Profinet connection access is limited to Profinet interfaces. Every other interface
            // type throws here.
            if (NetworkInterfaceType != global::Cyravex.Plugin.NetworkInterfaceType.Profinet)
            {
                throw new InvalidOperationException("Can not modify profinet connection for non-profinet interfaces.");
            }

            return new ProfinetConnection(GraphServices.ProductService,
                                          GraphServices.LocaleAppComponent,
                                          GraphServices.SolutionGraph,
                                          this);
        }
        public void RemoveProperty(string key)
        {
            Properties.RemoveProperty(key);
        }

        public void SetProperty(string key, string value)
        {
            Properties.SetProperty(key, value);
        }

        public void SetName(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Passes this accessor as the source, so the logical connection starts at this interface.
        /// </summary>
        public ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId, ConnectionType type)
        {
            return LogicalConnectionHelper.Connect(this, target, connectionTypeId, type, GraphServices);
        }
    }
}
