/*
 * Converts an AutomationML device into a device in the local solution graph. ConvertDevice creates
 * the device through a factory chosen by device type id, and sets failsafe, Siplus and active
 * backplane bus flags based on the articles found under the source device. It then hands over to
 * the derived class's AddRackWithItems. While filling racks, derived classes call the
 * CreateArticle overloads and BuildNetworkInterfacesAndPorts. Each communication interface is
 * matched to an existing network interface of the article, or a new one is created with its ports;
 * it then gets the source ID, address and subnet mask, and, when it links to a known subnet, a
 * running mode and a network connection. The factory is resolved once in the constructor and
 * shared by all these steps.
 */
using DevicePropertiesHelper = Cyravex.Base.Prism.SelectionTool.Commands.Helpers.DevicePropertiesHelper;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices
{
    /// <summary>
    /// Derived classes supply only AddRackWithItems; the network, article and flag logic here is
    /// shared.
    /// </summary>
    internal abstract class DeviceImportConverterBase : ImportConverterBase
    {
        /// <summary>
        /// Read only by IsFailSafe.
        /// </summary>
        private readonly IFailsafeService _failsafeService;
        protected DeviceImportConverterBase(
            ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject,
            string deviceTypeId)
            :
            base(localSolutionGraph, productService, accessoryTypeService, automationProject)
        {
            _failsafeService = failsafeService;
            // Resolved once per converter and bound to LocalSolutionGraph, so every article and
            // flag written by this instance goes through the factory for deviceTypeId.
            DeviceFactory = deviceFactoryService.GetFactory(deviceTypeId, LocalSolutionGraph);
        }

        protected IDeviceFactory DeviceFactory { get; }

        /// <summary>
        /// The device parameter is not read; interfaces are looked up and created on the article.
        /// </summary>
        protected void BuildNetworkInterfacesAndPorts(Device device, IEnumerable<ICommunicationInterface> communicationInterfaces, Article article)
        {
            foreach (var communicationInterface in communicationInterfaces)
            {
                // Only the first device item node of the interface is used; it supplies the
                // network type, address, subnet mask and subnet link.
                var interfaceNode = communicationInterface.GetDeviceItemNodes().FirstOrDefault();
                var networkType = TstStructureHelper.GetNetworkTypeFromNodeAttributes(interfaceNode);

                // An existing interface on the article is reused first. When none matches, a new
                // one is created, and creation yields null for an empty network type, in which
                // case the interface is skipped.
                var networkInterface = TryGetNetworkInterface(article, communicationInterface, networkType) ?? CreateNetworkInterfaceAndPorts(article, communicationInterface, networkType);

                if (networkInterface == null)
                {
                    continue;
                }

                // Both properties carry the same source ID.
                networkInterface.SetAutomationMlIdProperty(communicationInterface.ID);
                networkInterface.SetAutomationMlCommunicationInterfaceIdProperty(communicationInterface.ID);

                ConnectInterfacesAndPorts(interfaceNode, communicationInterface, networkInterface, networkType);

            }
        }

        private void ConnectInterfacesAndPorts(INode node, ICommunicationInterface communicationInterface,
            NetworkInterface networkInterface, string networkType)
        {
            SetNetworkInterfaceProperties(node, networkInterface);

            // Interfaces without a subnet type keep the address and mask just set, but get no
            // running mode and no network connection.
            if (string.IsNullOrEmpty(AutomationMlStructureHelper.GetSubnetTypeFromNodeAttributes(node)))
            {
                return;
            }

            var subnetInternalLink = GetInterfaceSubnetLink(node);

            if (subnetInternalLink == null)
            {
                return;
            }

            var subnet = GetSubnet(subnetInternalLink);

            if (subnet == null)
            {
                return;
            }

            // The running mode is set only once the subnet link resolves to a subnet in the
            // project.
            SetRunningMode(communicationInterface, networkInterface, networkType);

            // The connection is made by matching the subnet's name against network names of the
            // same type.
            SetNetworkInterfaceConnection(networkInterface, subnet.Name, networkType);
        }

        public override void ConvertDevice(IDevice automationDevice, Project tstProject)
        {
            var tstDevice = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);
            tstDevice.SetAutomationMlIdProperty(automationDevice.ID);

            // ArticlesOf is evaluated again for each check, so the helper runs once per flag test.
            if (IsFailSafe(ArticlesOf(automationDevice)))
            {
                // The flags are applied through DeviceFactory, not on tstDevice directly.
                DevicePropertiesHelper.SetFailsafeProperty(DeviceFactory);
            }

            if (IsSiplus(ArticlesOf(automationDevice)))
            {
                DevicePropertiesHelper.SetSiplusProperty(DeviceFactory);
            }

            if (IsActiveBackplaneBus(ArticlesOf(automationDevice)))
            {
                // First throws when nothing matches; the Any check just above, on the same query,
                // is what guards it.
                var articleWithActiveBackplaneBus = GetActiveBackplaneBusArticle(ArticlesOf(automationDevice));
                Cyravex.Business.SelectionTool.Model.Helper.ActiveBackplaneBusHelper.SetActiveBackplaneProperty(DeviceFactory);
                Cyravex.Business.SelectionTool.Model.Helper.ActiveBackplaneBusHelper.SetActiveBackplaneSlotProperty(articleWithActiveBackplaneBus, DeviceFactory);
            }

            // Runs last, after the device-wide flags are set on the factory.
            AddRackWithItems(automationDevice, tstDevice);
        }

        protected abstract void AddRackWithItems(IDevice automationDevice, Device tstDevice);
        
        /// <summary>
        /// A Rack parent receives the article at slotPosition; any other parent article gets it
        /// plugged in as a module. Each non-null IEC designation is also copied under its raw key
        /// before the equipment identifiers are set.
        /// </summary>
        protected Article CreateArticle(Article article, string slotPosition, IDeviceItem deviceItem, string mlfb)
        {
            var rack = article as Rack;

            var tstArticle = rack == null
                ? DeviceFactory.AddArticleIntoModule(article, slotPosition, mlfb)
                : DeviceFactory.AddArticle(rack, slotPosition, mlfb);

            if (deviceItem.LocationIdentifierIec != null)
            {
                tstArticle["LocationIdentifier IEC"] = deviceItem.LocationIdentifierIec;
            }

            if (deviceItem.PlantDesignationIec != null)
            {
                tstArticle["PlantDesignation IEC"] = deviceItem.PlantDesignationIec;
            }

            if (deviceItem.ProductDesignationIec != null)
            {
                tstArticle["ProductDesignation IEC"] = deviceItem.ProductDesignationIec;
            }

            tstArticle.SetAutomationMlIdProperty(deviceItem.ID);
            SetEquipmentIdentifierFromDeviceItem(tstArticle, deviceItem);

            return tstArticle;
        }

        /// <summary>
        /// Adds an article with no parent. Returns null before any ID is set when the factory adds
        /// nothing.
        /// </summary>
        protected Article CreateArticle(IDeviceItem deviceItem, string mlfb)
        {
            var article = DeviceFactory.AddArticle(mlfb);

            if (article == null)
            {
                return null;
            }

            article.SetAutomationMlIdProperty(deviceItem.ID);

            SetEquipmentIdentifierFromDeviceItem(article, deviceItem);
            return article;
        }

        private NetworkInterface CreateNetworkInterfaceAndPorts(Article article, ICommunicationInterface communicationInterface, string networkType)
        {
            // Without a network type no interface is created, and the caller skips this
            // communication interface.
            if (string.IsNullOrEmpty(networkType))
            {
                return null;
            }

            // The Label is preferred as the name, with Name as the fallback; ports get the same
            // fallback below.
            var networkInterface = SolutionFactory.CreateNetworkInterface(!string.IsNullOrEmpty(communicationInterface.Label) ? communicationInterface.Label : communicationInterface.Name,
                networkType,
                communicationInterface.PositionNumber,
                false);

            var ports = new List<Port>();

            // Ports follow the enumeration order of the ICommunicationPort elements.
            var tstPorts = communicationInterface.Elements.OfType<ICommunicationPort>().ToList();
            foreach (var communicationPort in tstPorts)
            {
                var portLabel = !string.IsNullOrEmpty(communicationPort.Label) ? communicationPort.Label : communicationPort.Name;

                // Depends only on the interface, so every port of one interface gets the same plug
                // type group.
                var portPlugTypeGroup = GetDefaultPortPlugTypeGroup(networkInterface);

                var port = SolutionFactory.CreatePort(portLabel, networkInterface, portPlugTypeGroup, communicationPort.PositionNumber, null);

                ports.Add(port);
            }

            // The interface is attached to the article before NetworkHelper adds its ports.
            article.Add(networkInterface, LocalSolutionGraph, 0);

            NetworkHelper.AddPorts(LocalSolutionGraph, networkInterface, ports);

            return networkInterface;
        }

        /// <summary>
        /// "Ethernet" gives "PlugType_IE_RJ45" and "Profibus" gives "PlugType_PB_RS485". Any other
        /// type, such as "AsInterface", gives null.
        /// </summary>
        private static string GetDefaultPortPlugTypeGroup(NetworkInterface networkInterface)
        {
            string portPlugTypeGroup = null;

            if (networkInterface.NetworkType == "Ethernet")
            {
                portPlugTypeGroup = "PlugType_IE_RJ45";
            }

            if (networkInterface.NetworkType == "Profibus")
            {
                portPlugTypeGroup = "PlugType_PB_RS485";
            }

            return portPlugTypeGroup;
        }

        /// <summary>
        /// Returns the first internal link whose source is the node and whose target type is
        /// Subnet, or null.
        /// </summary>
        private IInternalLink GetInterfaceSubnetLink(INode node)
        {
            var nodeId = node.ID;
            var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
            var subnetInternalLink =
                AutomationProjectInternalLinks.FirstOrDefault(
                    l => l.SourceId == nodeId && l.TargetType == internalLinkTypes.Subnet);
            return subnetInternalLink;
        }

        /// <summary>
        /// The first IIoSystem child, or null; SetRunningMode uses its presence to choose master or
        /// slave.
        /// </summary>
        private static IIoSystem GetIoSystem(ICommunicationInterface communicationInterface) => communicationInterface.Elements.OfType<IIoSystem>().FirstOrDefault();

        /// <summary>
        /// An "Ethernet" request also collects "Profinet" interfaces. An unlisted type yields an
        /// empty list, so TryGetNetworkInterface returns null.
        /// </summary>
        private IEnumerable<NetworkInterface> GetNetworkInterfaces(Article article, string networkType)
        {
            var networkInterfaces = new List<NetworkInterface>();
            switch (networkType)
            {
                case "Ethernet":
                    networkInterfaces.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "Ethernet" }, true));
                    networkInterfaces.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "Profinet" }, true));
                    break;
                case "Profibus":
                    networkInterfaces.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "Profibus" }, true));
                    break;
                case "AsInterface":
                    networkInterfaces.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "AsInterface" }, true));
                    break;
            }

            return networkInterfaces;
        }

        protected int GetRackCount(Device device)
        {
            // Counts the Rack articles returned by GetArticlesUnplugged for the device.
            return device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).Count();
        }

        private ISubnet GetSubnet(IInternalLink internalLink)
        {
            // Matches the link's TargetId against the IDs of the project's subnets; null when none
            // matches.
            return AutomationProject.GetSubnets().FirstOrDefault(s => s.ID == internalLink.TargetId);
        }

        protected static bool IsCpuDeviceItem(IDeviceItem deviceItem)
        {
            // A null or empty type returns false; otherwise the comparison is exact and
            // case-sensitive.
            if (string.IsNullOrEmpty(deviceItem.DeviceItemType))
            {
                return false;
            }

            return deviceItem.DeviceItemType == "CPU";
        }

        protected bool IsImCpuDeviceItem(IDeviceItem cpuDeviceItem)
        {
            // A missing item returns false before any MLFB lookup.
            if (cpuDeviceItem == null)
            {
                return false;
            }

            var mlfb = cpuDeviceItem.GetArticleMlfb();

            return Et200ProHelper.IsImWitchCpu(ProductService, mlfb);
        }

        protected IEnumerable<IArticle> ArticlesOf(IDevice automationDevice) => AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, automationDevice);

        private bool IsFailSafe(IEnumerable<IArticle> articles)
        {
            // A single article must be both failsafe and SIL3; one article of each kind does not
            // count.
            return articles.Any(
                article => _failsafeService.IsFailsafe(article.Mlfb) && _failsafeService.IsSil3(article.Mlfb));
        }

        private bool IsSiplus(IEnumerable<IArticle> articles)
        {
            return articles.Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Siplus"));
        }

        protected bool IsActiveBackplaneBus(IEnumerable<IArticle> articles)
        {
            return articles.Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ActiveBackplaneBus"));
        }

        protected IArticle GetActiveBackplaneBusArticle(IEnumerable<IArticle> articles)
        {
            return articles.First(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ActiveBackplaneBus"));
        }

        /// <summary>
        /// Copies the article's EquipmentLocation, EquipmentUnit and EquipmentLabel values onto the
        /// node; a missing key passes null for that type.
        /// </summary>
        protected void SetEquipmentIdentifierFromAccessory(Cyravex.Graph.INode device, Article article)
        {
            if (device == null || article == null)
            {
                return;
            }
            article.TryGetValue("EquipmentLocation", out var locationIdentifier);
            device.SetEquipmentIdentifierProperty(locationIdentifier?.ToString(), EquipmentTypeEnum.Location);

            article.TryGetValue("EquipmentUnit", out var plantDesignation);
            device.SetEquipmentIdentifierProperty(plantDesignation?.ToString(), EquipmentTypeEnum.Unit);

            article.TryGetValue("EquipmentLabel", out var productDesignation);
            device.SetEquipmentIdentifierProperty(productDesignation?.ToString(), EquipmentTypeEnum.Label);
        }

        protected void SetEquipmentIdentifierFromDeviceItem(Article article, IDeviceItem deviceItem)
        {
            // Each value is passed even when null, unlike the raw IEC keys in CreateArticle, which
            // are only written when present.
            article.SetEquipmentIdentifierProperty(deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
            article.SetEquipmentIdentifierProperty(deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);
            article.SetEquipmentIdentifierProperty(deviceItem.ProductDesignationIec, EquipmentTypeEnum.Label);
        }

        private void SetNetworkInterfaceConnection(NetworkInterface networkInterface, string subnet, string networkType)
        {
            // Networks are filtered by type first, then by name. When nothing matches, the
            // interface stays unconnected.
            var network =
                NetworkHelper.GetNetworks(LocalSolutionGraph, networkType)
                    .FirstOrDefault(net => net.Name == subnet);
            if (null != network)
            {
                NetworkHelper.Connect(LocalSolutionGraph, networkInterface, network);
            }
        }

        private static void SetNetworkInterfaceProperties(INode interfaceNode, NetworkInterface networkInterface)
        {
            // The stored address is derived from both the raw network address and the node type.
            var address = TstStructureHelper.GetNetworkAddress(interfaceNode.NetworkAddress, interfaceNode.Type);

            networkInterface.Address = address;

            networkInterface.SubnetMask = interfaceNode.SubnetMask;
        }

        private static void SetRunningMode(ICommunicationInterface communicationInterface, NetworkInterface networkInterface, string networkType)
        {
            var ioSystem = GetIoSystem(communicationInterface);
            // An IO system under the interface makes it a master and records the IO system's ID;
            // otherwise it is a slave for the same network type.
            if (ioSystem != null)
            {
                networkInterface["AutomationMlIoSystemId"] = ioSystem.ID;
                networkInterface.RunningMode = RunningModes.GetMaster(networkType);
            }
            else
            {
                networkInterface.RunningMode = RunningModes.GetSlave(networkType);
            }
        }

        private NetworkInterface TryGetNetworkInterface(Article article, ICommunicationInterface communicationInterface, string networkType)
        {
            // With a Label, only an interface of that exact name matches: label "X1" picks "X1"
            // over "X2" and returns null if neither is named "X1".
            if (!string.IsNullOrEmpty(communicationInterface.Label))
            {
                return GetNetworkInterfaces(article, networkType)
                    .FirstOrDefault(ni => ni.Name == communicationInterface.Label);
            }

            // Without a Label, the first interface of the type is taken regardless of its name.
            return GetNetworkInterfaces(article, networkType).FirstOrDefault();
        }

        protected static void TrySetDeviceName(IDevice automationDevice, Device tstDevice)
        {
            // The first item typed "HeadModule" or "CPU" is used, in enumeration order.
            var headOrCpuDeviceItem = automationDevice.GetDeviceItems().FirstOrDefault(item => item.DeviceItemType != null && (item.DeviceItemType == "HeadModule" || item.DeviceItemType == "CPU"));
            if (headOrCpuDeviceItem == null)
            {
                // With no such item, the name given at creation is kept.
                return;
            }
            // Example: item name "A" with type name "B" gives the device name "A[B]".
            tstDevice.Name = $"{headOrCpuDeviceItem.Name}[{headOrCpuDeviceItem.TypeName}]";
        }
    }
}
