/*
 * Builds a project device from an AutomationML device. The device comes from a factory chosen by
 * device type id, is tagged with the source ID, and gets failsafe, Siplus and active-backplane
 * flags from its articles before a subclass adds racks and modules. Subclasses get helpers to
 * place articles and to map communication interfaces. Each interface either reuses a matching
 * network interface already on the article or creates one with its ports. It then takes the node's
 * address and mask, and, when the node links to a subnet in the automation project, gets master or
 * slave mode and joins the local network of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using EquipmentTypeEnum = Cyravex.Business.SelectionTool.Services.EquipmentTypeEnum;
using DevicePropertiesHelper = Cyravex.Base.Prism.SelectionTool.Commands.Helpers.DevicePropertiesHelper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices
{
    internal abstract class DeviceImportConverterBase : ImportConverterBase
    {
        private readonly IFailsafeService _failsafeService;

        protected DeviceImportConverterBase(ISolutionGraph localSolutionGraph, Cyravex.Business.SelectionTool.Services.IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
            : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
        {
            _failsafeService = failsafeService;
            // The factory is resolved once per converter and bound to LocalSolutionGraph. Device
            // creation, article placement and the property flags set in ConvertDevice all go
            // through this one instance.
            DeviceFactory = deviceFactoryService.GetFactory(deviceTypeId, LocalSolutionGraph);
        }

        protected IDeviceFactory DeviceFactory { get; }

        protected void BuildNetworkInterfacesAndPorts(Device device, IEnumerable<ICommunicationInterface> communicationInterfaces, Article article)
        {
            // Schnittstellen von vorhandenen Baugruppe verbinden
            foreach (var communicationInterface in communicationInterfaces)
            {
                // Only the first device item node of the interface is used, both for the network
                // type here and for the address and subnet link later.
                var communicationNode = communicationInterface.GetDeviceItemNodes().FirstOrDefault();
                var networkType = communicationNode.GetNetworkTypeFromNodeAttributes();

                // A network interface already on the article is preferred. Only when none matches
                // is a new one built. Creation returns null for an empty network type, and such
                // interfaces are skipped.
                var networkInterface = TryGetNetworkInterface(article, communicationInterface, networkType) ?? CreateNetworkInterfaceAndPorts(article, communicationInterface, networkType);

                if (networkInterface == null)
                    continue;

                // Both AutomationML properties receive the same communication interface ID.
                networkInterface.SetAutomationMlIdProperty(communicationInterface.ID);
                networkInterface.SetAutomationMlCommunicationInterfaceIdProperty(communicationInterface.ID);

                ConnectInterfacesAndPorts(communicationNode, communicationInterface, networkInterface, networkType);
            }
        }

        private void ConnectInterfacesAndPorts(INode node, ICommunicationInterface communicationInterface, NetworkInterface networkInterface,
            string networkType)
        {
            // Address and subnet mask are copied before any early return, so they are set even on
            // interfaces that end up unconnected.
            SetNetworkInterfaceProperties(node, networkInterface);

            // A node with no subnet type, no subnet link, or a link to an unknown subnet keeps no
            // running mode and no network connection.
            if (string.IsNullOrEmpty(node.GetSubnetTypeFromNodeAttributes()))
                return;

            var internalLink = GetInterfaceSubnetLink(node);

            if (internalLink == null)
                return;

            var subnet = GetSubnet(internalLink);

            if (subnet == null)
                return;

            SetRunningMode(communicationInterface, networkInterface, networkType);
            // The interface joins the local network whose name equals the AutomationML subnet
            // name. If no network of that type has that name, it stays unconnected.
            SetNetworkInterfaceConnection(networkInterface, subnet.Name, networkType);
        }

        public override void ConvertDevice(IDevice automationDevice, Project tstProject)
        {
            var device = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);
            device.SetAutomationMlIdProperty(automationDevice.ID);

            // ArticlesOf is evaluated afresh for each check, so the device item articles are
            // fetched up to four times.
            if (IsFailSafe(ArticlesOf(automationDevice)))
                DevicePropertiesHelper.SetFailsafeProperty(DeviceFactory);
            if (IsSiplus(ArticlesOf(automationDevice)))
                DevicePropertiesHelper.SetSiplusProperty(DeviceFactory);
            // GetActiveBackplaneBusArticle applies the same group test with First, so it is only
            // reached once Any has found a matching article.
            if (IsActiveBackplaneBus(ArticlesOf(automationDevice)))
            {
                var activeBackplaneArticle = GetActiveBackplaneBusArticle(ArticlesOf(automationDevice));
                ActiveBackplaneBusHelper.SetActiveBackplaneProperty(DeviceFactory);
                ActiveBackplaneBusHelper.SetActiveBackplaneSlotProperty(activeBackplaneArticle, DeviceFactory);
            }

            // The flags above are set on the factory before the subclass adds the rack and its
            // items through it.
            AddRackWithItems(automationDevice, device);
        }

        protected abstract void AddRackWithItems(IDevice automationDevice, Device tstDevice);

        protected Article CreateArticle(Article article, string slotPosition, IDeviceItem deviceItem, string mlfb)
        {
            // A Rack parent gets the new article in the given slot via AddArticle. Any other
            // article is treated as a module and the new article is placed inside it.
            Rack rack = article as Rack;
            Article newArticle = rack is null ? DeviceFactory.AddArticleIntoModule(article, slotPosition, mlfb) : DeviceFactory.AddArticle(rack, slotPosition, mlfb);

            // The IEC designations are stored as named properties only when present. The equipment
            // identifier below is set from the same values, nulls included.
            if (deviceItem.LocationIdentifierIec != null) newArticle["LocationIdentifier IEC"] = deviceItem.LocationIdentifierIec;
            if (deviceItem.PlantDesignationIec != null) newArticle["PlantDesignation IEC"] = deviceItem.PlantDesignationIec;
            if (deviceItem.ProductDesignationIec != null) newArticle["ProductDesignation IEC"] = deviceItem.ProductDesignationIec;

            newArticle.SetAutomationMlIdProperty(deviceItem.ID);
            SetEquipmentIdentifierFromDeviceItem(newArticle, deviceItem);

            return newArticle;
        }

        /// <summary>
        /// Adds an article by order number alone, with no parent or slot. A null from the factory
        /// is passed on to the caller without tagging.
        /// </summary>
        protected Article CreateArticle(IDeviceItem deviceItem, string mlfb)
        {
            var newArticle = DeviceFactory.AddArticle(mlfb);

            if (newArticle is null)
                return null;

            newArticle.SetAutomationMlIdProperty(deviceItem.ID);
            SetEquipmentIdentifierFromDeviceItem(newArticle, deviceItem);

            return newArticle;
        }

        private NetworkInterface CreateNetworkInterfaceAndPorts(Article article, ICommunicationInterface communicationInterface, string networkType)
        {
            if (string.IsNullOrEmpty(networkType))
                return null;

            // The interface takes the label when one is set and otherwise the element name. Ports
            // follow the same naming rule.
            var networkInterface = SolutionFactory.CreateNetworkInterface(!string.IsNullOrEmpty(communicationInterface.Label) ? communicationInterface.Label : communicationInterface.Name, networkType, communicationInterface.PositionNumber);

            var ports = new List<Port>();
            var communicationPorts = communicationInterface.Elements.OfType<ICommunicationPort>().ToList();
            foreach (var port in communicationPorts)
            {
                var portName = !string.IsNullOrEmpty(port.Label) ? port.Label : port.Name;
                // The plug type group depends only on the interface's network type, so every port
                // of one interface gets the same group.
                var portPlugTypeGroup = GetDefaultPortPlugTypeGroup(networkInterface);
                Port tstPort = SolutionFactory.CreatePort(portName, networkInterface, portPlugTypeGroup, port.PositionNumber);
                ports.Add(tstPort);
            }

            // The interface is attached to the article first, and then its ports are registered in
            // the graph for that interface.
            article.Add(networkInterface, LocalSolutionGraph);
            LocalSolutionGraph.AddPorts(networkInterface, ports);

            return networkInterface;
        }


        /// <summary>
        /// Ethernet maps to the RJ45 group and Profibus to the RS485 group. Any other type yields
        /// null.
        /// </summary>
        private static string GetDefaultPortPlugTypeGroup(NetworkInterface networkInterface)
        {
            string plugGroup = null;

            if (networkInterface.NetworkType == "Ethernet")
            {
                plugGroup = "PlugType_IE_RJ45";
            }

            if (networkInterface.NetworkType == "Profibus")
            {
                plugGroup = "PlugType_PB_RS485";
            }

            return plugGroup;
        }

        private IInternalLink GetInterfaceSubnetLink(INode node)
        {
            var nodeId = node.ID;
            var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
            // Picks the first internal link that starts at this node and targets a subnet. Other
            // link types from the same node are ignored.
            return AutomationProjectInternalLinks.FirstOrDefault(l => l.SourceId == nodeId && l.TargetType == internalLinkTypes.Subnet);
        }

        private static IIoSystem GetIoSystem(ICommunicationInterface communicationInterface)
        {
            return communicationInterface.Elements.OfType<IIoSystem>().FirstOrDefault();
        }

        /// <summary>
        /// An "Ethernet" request also returns existing Profinet interfaces. An unlisted type gives
        /// an empty list, which makes TryGetNetworkInterface return null and forces creation.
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
            // Counts the Rack articles that GetArticlesUnplugged returns for the device.
            return device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).Count();
        }

        private ISubnet GetSubnet(IInternalLink internalLink)
        {
            var subnets = AutomationProject.GetSubnets();
            return subnets.FirstOrDefault(s => s.ID == internalLink.TargetId);
        }

        protected static bool IsCpuDeviceItem(IDeviceItem deviceItem)
        {
            // A missing or empty item type is never a CPU. Only the exact value "CPU" matches.
            if (string.IsNullOrEmpty(deviceItem.DeviceItemType))
                return false;

            return deviceItem.DeviceItemType == "CPU";
        }

        /// <summary>
        /// A null item returns false. Otherwise the item's order number is checked through the
        /// product service.
        /// </summary>
        protected bool IsImCpuDeviceItem(IDeviceItem cpuDeviceItem)
        {
            if (cpuDeviceItem is null)
                return false;

            var mlfb = cpuDeviceItem.GetArticleMlfb();
            return Et200ProHelper.IsImWitchCpu(ProductService, mlfb);
        }

        protected IEnumerable<IArticle> ArticlesOf(IDevice automationDevice)
        {
            return AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, automationDevice);
        }

        private bool IsFailSafe(IEnumerable<IArticle> articles)
        {
            bool IsFailsafe(IArticle article)
            {
                // An article counts only when the service reports it both as failsafe and as SIL3.
                // A failsafe article that is not SIL3 leaves the flag unset.
                return _failsafeService.IsFailsafe(article.Mlfb) && _failsafeService.IsSil3(article.Mlfb);
            }

            return articles.Any(IsFailsafe);
        }

        private bool IsSiplus(IEnumerable<IArticle> articles)
        {
            bool SiplusArticle(IArticle article)
            {
                return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Siplus");
            }
            return articles.Any(SiplusArticle);
        }

        protected bool IsActiveBackplaneBus(IEnumerable<IArticle> articles)
        {
            bool ActiveByckplaneBus(IArticle article)
            {
                return ProductService.IsMemberOfArticleGroup(article.Mlfb, "ActiveBackplaneBus");
            }
            return articles.Any(ActiveByckplaneBus);
        }

        /// <summary>
        /// First throws InvalidOperationException when no article is in the group, so call this
        /// only after IsActiveBackplaneBus returned true for the same articles.
        /// </summary>
        protected IArticle GetActiveBackplaneBusArticle(IEnumerable<IArticle> articles)
        {
            bool ActiveByckplaneBus(IArticle article)
            {
                return ProductService.IsMemberOfArticleGroup(article.Mlfb, "ActiveBackplaneBus");
            }
            return articles.First(ActiveByckplaneBus);
        }

        #region Equipment Identifier

        /// <summary>
        /// Copies the article's EquipmentLocation, EquipmentUnit and EquipmentLabel values onto the
        /// graph node. A missing key passes null to the setter. A null device or article makes this
        /// do nothing.
        /// </summary>
        protected void SetEquipmentIdentifierFromAccessory(Cyravex.Graph.INode device, Article article)
        {
            if (device is null || article is null)
                return;

            article.TryGetValue("EquipmentLocation", out var equipmentLocation);
            device.SetEquipmentIdentifierProperty(equipmentLocation?.ToString(), EquipmentTypeEnum.Location);
            article.TryGetValue("EquipmentUnit", out var equipmentUnit);
            device.SetEquipmentIdentifierProperty(equipmentUnit?.ToString(), EquipmentTypeEnum.Unit);
            article.TryGetValue("EquipmentLabel", out var equipmentLabel);
            device.SetEquipmentIdentifierProperty(equipmentLabel?.ToString(), EquipmentTypeEnum.Label);
        }

        /// <summary>
        /// Location, Unit and Label are taken from the IEC location, plant and product designations
        /// in that order. Each is set even when the source value is null.
        /// </summary>
        protected void SetEquipmentIdentifierFromDeviceItem(Article article, IDeviceItem deviceItem)
        {
            article.SetEquipmentIdentifierProperty(deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
            article.SetEquipmentIdentifierProperty(deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);
            article.SetEquipmentIdentifierProperty(deviceItem.ProductDesignationIec, EquipmentTypeEnum.Label);
        }

        #endregion Equipment Identifier

        private void SetNetworkInterfaceConnection(NetworkInterface networkInterface, string subnet, string networkType)
        {
            var net = LocalSolutionGraph.GetNetworks(networkType).FirstOrDefault(net => net.Name == subnet);
            if (null != net)
            {
                LocalSolutionGraph.Connect(networkInterface, net);
            }
        }

        private static void SetNetworkInterfaceProperties(INode interfaceNode, NetworkInterface networkInterface)
        {
            // The address is computed from the node's NetworkAddress together with the node's
            // Type.
            var address = interfaceNode.NetworkAddress.GetNetworkAddress(interfaceNode.Type);
            networkInterface.Address = address;

            networkInterface.SubnetMask = interfaceNode.SubnetMask;
        }

        /// <summary>
        /// A communication interface holding an IoSystem element makes the network interface master
        /// and records the IoSystem ID. Without one it becomes slave for the same network type.
        /// </summary>
        private static void SetRunningMode(ICommunicationInterface communicationInterface, NetworkInterface networkInterface, string networkType)
        {
            var ioSystem = GetIoSystem(communicationInterface);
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
            var label = communicationInterface.Label;
            // With a label, only an existing interface of exactly that name matches. If no
            // interface has that name, the result is null even when others of that type exist.
            // Without a label, the first interface of the type is taken.
            if (!string.IsNullOrEmpty(label))
            {
                return GetNetworkInterfaces(article, networkType).FirstOrDefault(ni => ni.Name == label);
            }

            return GetNetworkInterfaces(article, networkType).FirstOrDefault();
        }

        protected static void TrySetDeviceName(IDevice automationDevice, Device tstDevice)
        {
            // Uses the first device item whose type is "HeadModule" or "CPU". If there is none,
            // the device name stays unchanged.
            var deviceItem = automationDevice.GetDeviceItems().FirstOrDefault(item => item.DeviceItemType != null && (item.DeviceItemType == "HeadModule" || item.DeviceItemType == "CPU"));
            if (deviceItem is null)
            {
                return;
            }

            // For example, an item named "IM_1" with type name "T" gives the device name
            // "IM_1[T]".
            tstDevice.Name = deviceItem.Name + "[" + deviceItem.TypeName + "]";
        }
    }
}
