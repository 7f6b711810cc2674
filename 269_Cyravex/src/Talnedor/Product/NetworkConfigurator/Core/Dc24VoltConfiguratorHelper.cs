/*
 * Provides static helpers for the DC 24 V configurator that check whether power supplies exist or
 * may be created, create one, and build display names. Creation snapshots the existing devices,
 * runs a create command, takes the first device not in the snapshot as the new one, and navigates
 * back with it selected. The HasPowerSupply overloads taking a ConfiguratorCore pull the graph and
 * services from it and pass them to the overloads that take explicit arguments.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    public static class Dc24VoltConfiguratorHelper
    {
        #region Methoden (Methods)

        #region öffentliche Methoden (Public methods)

        /// <summary>
        /// A null network gives false. Otherwise a connected supply may be created only when the
        /// network has no supplying power supply device yet.
        /// </summary>
        public static bool CanCreateConnectedPowerSupply(ConfiguratorCore configuratorCore, Network network)
        {
            if (null == network)
            {
                return false;
            }
            var powerSupply = Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(configuratorCore.ProductService, configuratorCore.SolutionGraph, network);
            return null == powerSupply;
        }

        /// <summary>
        /// Depends only on the current configurator type. No network is checked.
        /// </summary>
        public static bool CanCreateUnconnectedPowerSupply(ConfiguratorCore configuratorCore)
        {
            return configuratorCore.CurrentConfiguratorType == ConfiguratorTypes.Dc24Volt;
        }

        /// <summary>
        /// The current selection is copied before the command runs so it can be passed back
        /// unchanged if no new device is found. A null network creates the supply without the
        /// connect-with-network article property.
        /// </summary>
        public static void CreateConnectedPowerSupply(ConfiguratorCore configuratorCore, Network network)
        {
            var selectedObjects = new List<object>(configuratorCore.SelectedObjects);

            // This snapshot is compared with the device list after Execute to find the device the
            // command added.
            var oldDevices = configuratorCore.SolutionGraph.GetIdentifiables<Device>().Distinct().ToList();
            var command = new CreateDeviceWithSingleArticleCommand()
            {
                ArticleMlfb = "TALNEDOR_0000012",
                Target = configuratorCore.SelectedProjects.FirstOrDefault(),
                DeviceType = Dc24VoltNetworkHelper.GetDeviceType("PowerSupply").Name,
            };

            if (null != network)
            {
                command.ArticleProperties.Add("ConnectWithDc24VoltNetwork", network.Id);
            }
            // Marks the new device as created from this configurator.
            command.DeviceProperties.Add("CreatedByDc24VoltConfigurator", true);
            command.Execute(null);

            // Takes the first device absent from the snapshot. If the command added none, the
            // earlier selection is kept.
            var lastAddedDevice = configuratorCore.SolutionGraph.GetIdentifiables<Device>().Distinct().ToList().FirstOrDefault(newDevice => !oldDevices.Contains(newDevice));
            if (null != lastAddedDevice)
            { 
                selectedObjects.Clear();
                selectedObjects.Add(lastAddedDevice);
            }

            configuratorCore.NavigateBack(selectedObjects, "Dc24VoltConfigurator");
        }

        /// <summary>
        /// A device named "PS1" whose short type text is "T" gives "PS1 (T)".
        /// </summary>
        public static string CreatePowerSupplyNameWithDeviceType(ConfiguratorCore configuratorCore, Device device)
        {
            return device.Name + " (" + configuratorCore.GetDeviceTypeIdTextShort(device) + ")";
        }

        /// <summary>
        /// Returns the article's first network of type "Dc24Volt", or null if there is none.
        /// </summary>
        public static Network GetDc24VoltNetwork(ConfiguratorCore configuratorCore, Article article)
        {
            return article.GetNetworks(configuratorCore.SolutionGraph).FirstOrDefault(network => network.NetworkType == "Dc24Volt");
        }

        public static bool HasPowerSupply(ConfiguratorCore core, NetworkInterface networkInterface)
        {
            return HasPowerSupply(core.Dc24VoltCalculationService, core.SolutionGraph, core.ProductService, networkInterface);
        }

        /// <summary>
        /// True when the calculation service reports the interface itself as supplying power.
        /// Otherwise, and only then, it checks whether any interface on the interface's network
        /// supplies power.
        /// </summary>
        public static bool HasPowerSupply(IDc24VoltCalculationService dc24VoltCalculationService, ISolutionGraph graph, IProductService productService, NetworkInterface networkInterface)
        {
            return
            dc24VoltCalculationService.IsPowerSupplyingInterface(graph, networkInterface) || HasPowerSupply(graph, productService, NetworkHelper.GetNetwork(graph, networkInterface));
        }

        public static bool HasPowerSupply(ConfiguratorCore configuratorCore, Network network)
        {
            return HasPowerSupply(configuratorCore.SolutionGraph, configuratorCore.ProductService, network);
        }

        /// <summary>
        /// A null network gives false. Each interface on the network is tested through
        /// Dc24VoltNetworkInterfaceHelper, not through the calculation service.
        /// </summary>
        public static bool HasPowerSupply(ISolutionGraph graph, IProductService productService, Network network)
        {
            if (network == null)
            {
                return false;
            }

            return NetworkHelper.GetNetworkInterfaces(graph, network).Any(i => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(productService, graph, i));
        }

        #endregion

        #endregion
    }
}
