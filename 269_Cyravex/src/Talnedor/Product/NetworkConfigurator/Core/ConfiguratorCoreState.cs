/*
 * Defines how a network configurator view behaves for one family of network types, with defaults
 * for logical and physical networks that subclasses override. Every query for networks,
 * interfaces, ports and logical connections reads the solution graph and then keeps only elements
 * whose network type is in SupportedNetworkTypes, so overriding that one property changes what the
 * whole view shows and updates. The services are resolved from the service locator on first access
 * and cached in fields. Region updates run from networks down to their logical connections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    internal abstract class ConfiguratorCoreState
    {
        #region Konstruktoren

        /// <summary>
        /// ZoomFactor starts at 1, meaning unscaled. Both configurator types are fixed for the life
        /// of the instance.
        /// </summary>
        protected ConfiguratorCoreState(ConfiguratorTypes type, GlobalConstants.PlacementLocations convertedType)
        {
            ZoomFactor = 1;
            ConfiguratorType = type;
            ConvertedConfiguratorType = convertedType;
        }

        #endregion


        #region Eigenschaften (Properties)

        public ConfiguratorTypes ConfiguratorType { get; }

        public GlobalConstants.PlacementLocations ConvertedConfiguratorType { get; }

        /// <summary>
        /// Subclasses may override this. The base returns a fixed graphic identifier.
        /// </summary>
        public virtual string GraphicType
        {
            get { return "LogicalNetXaml"; }
        }

        /// <summary>
        /// The result is passed to the placement service in FindFreeDevicePosition. Any
        /// ConfiguratorType without a case here throws, so a new configurator type needs a case
        /// added.
        /// </summary>
        public ImageTypes ImageType
        {
            get
            {
                switch (ConfiguratorType)
                {
                    case ConfiguratorTypes.Logical:
                        return ImageTypes.Logical;
                    case ConfiguratorTypes.Physical:
                        return ImageTypes.Physical;
                    case ConfiguratorTypes.Dc24Volt:
                        return ImageTypes.Dc24Volt;
                    default:
                        throw new NetworkConfiguratorException("ConfiguratorType not found");
                }
            }
        }

        /// <summary>
        /// Set to true only while UpdateRegionForChangedPositionDevice runs its network update, so
        /// code called during that update can tell that a drag caused the refresh. No finally block
        /// resets it, so an exception from the update leaves it true.
        /// </summary>
        public bool IsDragging { get; private set; }

        /// <summary>
        /// Resolved on first read and cached in the backing field, so the service locator must be
        /// configured before the first call. ProductService and SolutionGraph follow the same
        /// pattern.
        /// </summary>
        private INetworkDevicePlacementService NetworkDevicePlacementService
        {
            get { return _networkDevicePlacementService ?? (_networkDevicePlacementService = ServiceLocation.ServiceLocator.Current.GetInstance<INetworkDevicePlacementService>()); }
        }

        protected IProductService ProductService
        {
            get { return _productService ?? (_productService = ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>()); }
        }

        protected ISolutionGraph SolutionGraph
        {
            get { return _solutionGraph ?? (_solutionGraph = ServiceLocation.ServiceLocator.Current.GetInstance<ISolutionGraph>()); }
        }

        /// <summary>
        /// Every Filter method and GetPorts read this list, so an override narrows every query and
        /// update in the state.
        /// </summary>
        protected virtual IEnumerable<string> SupportedNetworkTypes
        {
            get { return NetworkTypes.LogicalPhysicalTypes; }
        }

        public double ZoomFactor { get; set; }

        #endregion


        #region Methoden (Methods)

        /// <summary>
        /// The base behaviour links the two interfaces logically, calling ConnectLogical on the
        /// receiver with the sender as its argument.
        /// </summary>
        public virtual void ConnectNetwork(NetworkInterfaceViewModel sender, NetworkInterfaceViewModel reciever)
        {
            reciever.ConnectLogical(sender);
        }

        /// <summary>
        /// The three factory methods return general property view models. Subclasses override them
        /// to supply network-specific ones.
        /// </summary>
        public virtual InformationBaseViewModel CreateDevicePropertiesViewModel(ConfiguratorCore configuratorCore, Device device)
        {
            return new DevicePropertiesViewModel(configuratorCore, device);
        }

        public virtual InformationBaseViewModel CreateNetworkInterfacePropertiesViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface)
        {
            return new NetworkInterfacePropertiesViewModel(configuratorCore, networkInterface);
        }

        public virtual InformationBaseViewModel CreateNetworkPropertiesViewModel(ConfiguratorCore configuratorCore, Network network)
        {
            return new NetworkPropertiesViewModel(configuratorCore, network);
        }

        public virtual void DefineNetworkElements(ConfiguratorViewModel configuratorViewModel)
        {
            configuratorViewModel.DefineLogicalElements();
        }

        /// <summary>
        /// Where is lazy, so SupportedNetworkTypes is read per element only when the caller
        /// enumerates the result.
        /// </summary>
        private IEnumerable<LogicalConnection> FilterSupportedLogicalConnections(IEnumerable<LogicalConnection> allConnections)
        {
            return allConnections.Where(lc => SupportedNetworkTypes.Contains(lc.Network.NetworkType));
        }

        private IEnumerable<NetworkInterface> FilterSupportedNetworkInterfaces(IEnumerable<NetworkInterface> networkInterfaces)
        {
            return networkInterfaces.Where(n => SupportedNetworkTypes.Contains(n.NetworkType));
        }

        private IEnumerable<Network> FilterSupportedNetworks(IEnumerable<Network> networks)
        {
            return networks.Where(n => SupportedNetworkTypes.Contains(n.NetworkType));
        }

        /// <summary>
        /// Wraps the device in a one-element list and asks the placement service for free
        /// positions, passing the subclass's GetNetworkProperties as the per-device placement
        /// callback. Exactly one result is expected, and zero or several results throw. A missing X
        /// or Y in the returned position becomes 0 through GetValueOrDefault.
        /// </summary>
        public (double x, double y) FindFreeDevicePosition(Device device)
        {
            var devices = new List<Device> { device };
            var placementDatas = NetworkDevicePlacementService
                .FindFreeDevicePositions(devices, SupportedNetworkTypes, GetNetworkProperties, ImageType)
                .ToList();
            if (placementDatas.Count != 1)
            {
                throw new Exception("placementData is not found");
            }
            var placementData = placementDatas.First();
            var x = placementData.Item2.X.GetValueOrDefault();
            var y = placementData.Item2.Y.GetValueOrDefault();
            return (x, y);
        }

        /// <summary>
        /// The base reports only the supported networks as changed. Subclasses may add more kinds
        /// of element.
        /// </summary>
        public virtual IEnumerable<object> GetChangedIdentifiables()
        {
            return GetNetworks();
        }

        /// <summary>
        /// Reads from the graph of the given core rather than from this state's own SolutionGraph
        /// property.
        /// </summary>
        public IEnumerable<LogicalConnection> GetLogicalConnections(ConfiguratorCore configuratorCore)
        {
            var allConnections = configuratorCore.SolutionGraph.GetIdentifiableAssociations<LogicalConnection>();
            return FilterSupportedLogicalConnections(allConnections);
        }

        /// <summary>
        /// Subclasses decide what makes an interface count as connected in their view.
        /// </summary>
        public abstract bool GetConnectionStatus(NetworkInterfaceViewModel networkInterfaceViewModel);
        
        /// <summary>
        /// Supplies the per-device placement data for the view. FindFreeDevicePosition uses it as a
        /// callback.
        /// </summary>
        public abstract NetworkPlacement GetNetworkProperties(Device device);

        /// <summary>
        /// Delegates to SolutionProductHelper, limiting the articles to the supported network
        /// types.
        /// </summary>
        public virtual IEnumerable<Article> GetNetworkCompatibleArticles(Device device)
        {
            return SolutionProductHelper.GetNetworkCompatibleArticles(SolutionGraph, device, ProductService, SupportedNetworkTypes, false);
        }

        public IEnumerable<NetworkInterface> GetNetworkInterfaces(Article article)
        {
            var allNetworkInterfaces = article.GetNetworkInterfaces(SolutionGraph);
            return FilterSupportedNetworkInterfaces(allNetworkInterfaces);
        }

        public IEnumerable<Network> GetNetworks()
        {
            var allNetworks = SolutionGraph.GetIdentifiables<Network>();
            return FilterSupportedNetworks(allNetworks);
        }

        public IEnumerable<Network> GetNetworks(Device device)
        {
            var allNetworks = device.GetNetworks(SolutionGraph);
            return FilterSupportedNetworks(allNetworks);
        }

        /// <summary>
        /// Keeps a port only when the network type of its own network interface is supported.
        /// </summary>
        public IEnumerable<Port> GetPorts(Article article)
        {
            return article.GetPorts(SolutionGraph).Where(port => SupportedNetworkTypes.Contains(port.NetworkInterface.NetworkType));
        }

        /// <summary>
        /// Empty in the base, so opening a device does nothing unless a subclass overrides this.
        /// </summary>
        public virtual void OpenConfigurator(ConfiguratorCore core, Device device)
        {

        }

        /// <summary>
        /// Materialising to a list lets the emptiness check and the update see the same elements.
        /// An empty result skips the UpdateRegionBy call entirely.
        /// </summary>
        private void UpdateByLogicalConnections(ConfiguratorViewModel configuratorViewModel, IEnumerable<LogicalConnection> connections)
        {
            var l = FilterSupportedLogicalConnections(connections).ToList();
            if (!l.Any())
            {
                return;
            }
            configuratorViewModel.UpdateRegionBy(l);
        }

        /// <summary>
        /// Networks are updated first, then the logical connections of those networks, which are
        /// filtered again in UpdateByLogicalConnections. For example, a device on one Dc24Volt
        /// network and one network of another type has only the first network and its connections
        /// refreshed in the DC 24 V state.
        /// </summary>
        private void UpdateByNetworks(ConfiguratorViewModel configuratorViewModel, IEnumerable<Network> allNetworks)
        {
            var allSupportedNetworks = FilterSupportedNetworks(allNetworks).ToList();
            if (!allSupportedNetworks.Any())
            {
                return;
            }
            configuratorViewModel.UpdateRegionBy(allSupportedNetworks);

            var logicalConnections = allSupportedNetworks.SelectMany(network => NetworkHelper.GetLogicalConnections(SolutionGraph, network));

            UpdateByLogicalConnections(configuratorViewModel, logicalConnections);
        }

        /// <summary>
        /// Splits the mixed list by kind, removes duplicates in each group and updates networks,
        /// then interfaces, then connections. Unlike UpdateByNetworks, UpdateRegionBy is called
        /// even when a filtered group is empty. The cast selects the GraphElement overload for the
        /// interfaces.
        /// </summary>
        public virtual void UpdateRegionForChangedConnections(ConfiguratorViewModel configuratorViewModel, IEnumerable<object> firstObjects)
        {

            var eList = firstObjects.ToList();
            var affectedNetworks = eList.OfType<Network>().Distinct();
            var affectedNetworkInterfaces = eList.OfType<NetworkInterface>().Distinct();
            var affectedLogicalConnections = eList.OfType<LogicalConnection>().Distinct();

            configuratorViewModel.UpdateRegionBy(FilterSupportedNetworks(affectedNetworks));
            configuratorViewModel.UpdateRegionBy((IEnumerable<GraphElement>)FilterSupportedNetworkInterfaces(affectedNetworkInterfaces));
            configuratorViewModel.UpdateRegionBy(FilterSupportedLogicalConnections(affectedLogicalConnections));
        }

        /// <summary>
        /// Null entries are removed before filtering, because the filter reads NetworkType from
        /// each element.
        /// </summary>
        public virtual void UpdateRegionForChangedPositionArticle(Article article, ConfiguratorViewModel configuratorViewModel)
        {
            var networks = article
                .GetNetworks(SolutionGraph)
                .Where(net => null != net).ToList();
            UpdateByNetworks(configuratorViewModel, networks);
        }

        /// <summary>
        /// IsDragging brackets the update so that region code can see that a position change
        /// triggered it.
        /// </summary>
        public virtual void UpdateRegionForChangedPositionDevice(Device device, ConfiguratorViewModel configuratorViewModel)
        {
            var networks = device.GetNetworks(SolutionGraph);
            IsDragging = true;
            UpdateByNetworks(configuratorViewModel, networks);
            IsDragging = false;
        }

        /// <summary>
        /// Only the device's logical connections are refreshed here, not its networks.
        /// </summary>
        public virtual void UpdateRegionForVisibilityChangedDevice(Device device, ConfiguratorViewModel configuratorViewModel)
        {
            var connections = device.GetLogicalConnections(SolutionGraph);
            UpdateByLogicalConnections(configuratorViewModel, connections);
        }

        #endregion


        #region Felder

        /// <summary>
        /// Backing fields for the lazily resolved service properties. They stay null until the
        /// first read.
        /// </summary>
        private INetworkDevicePlacementService _networkDevicePlacementService;
        private IProductService _productService;
        private ISolutionGraph _solutionGraph;

        #endregion
    }
}
