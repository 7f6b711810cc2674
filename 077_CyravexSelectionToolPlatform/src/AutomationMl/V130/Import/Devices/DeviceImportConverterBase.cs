/*
 * Turns one AutomationML device into a selection-tool device with its articles and network
 * interfaces. ConvertDevice creates the device through the factory picked in the constructor and
 * sets fail-safe, Siplus and active-backplane properties from the device's articles. It then
 * leaves racks and modules to the derived class's AddRackWithItems. Derived classes place modules
 * with CreateArticle and call BuildNetworkInterfacesAndPorts, which matches each communication
 * interface to an existing or new network interface, then sets its address, running mode and
 * subnet connection. All of these work through the shared DeviceFactory and LocalSolutionGraph.
 */
using DevicePropertiesHelper = Cyravex.Base.Prism.SelectionTool.Commands.Helpers.DevicePropertiesHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;
using static Cyravex.Business.SelectionTool.Model.Network.NetworkHelper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
	internal abstract class DeviceImportConverterBase
		: ImportConverterBase
	{
		/// <summary>
		/// Only IsFailSafe reads this service.
		/// </summary>
		private readonly IFailsafeService _failsafeService;

		protected DeviceImportConverterBase(ISolutionGraph localSolutionGraph, IProductService productService,
			IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
			IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
			: base(localSolutionGraph, productService, accessoryTypeService, automationProject)
		{
			_failsafeService = failsafeService;
			// The factory is bound to the device type id and the local graph, and every article
			// this class creates goes through it.
			DeviceFactory = deviceFactoryService.GetFactory(deviceTypeId, LocalSolutionGraph);
		}

		protected IDeviceFactory DeviceFactory { get; }

		/// <summary>
		/// Each communication interface is handled on its own, and an interface that yields no
		/// network interface is skipped without affecting the rest.
		/// </summary>
		protected void BuildNetworkInterfacesAndPorts(Device device, IEnumerable<ICommunicationInterface> communicationInterfaces, Article article)
		{
			foreach (var communicationInterface in communicationInterfaces)
			{
				// Only the first device item node of the interface supplies the network type,
				// address and subnet link.
				var node = communicationInterface.GetDeviceItemNodes().FirstOrDefault();
				var networkType = node.GetNetworkTypeFromNodeAttributes();

				// When having multiple ports of the same technology, try to find matching network interface by interface name
				// e.g. X6 and X7 Profibus port of CPU have the same method to create network interface

				var networkInterface = TryGetNetworkInterface(article, communicationInterface, networkType) ??
									   CreateNetworkInterfaceAndPorts(article, communicationInterface, networkType);
				// Null here means no existing interface matched and none was created, which
				// happens when the network type is empty.
				if (networkInterface == null)
					continue;

				// Both the AutomationML id and the communication interface id properties receive
				// the same interface ID.
				networkInterface.SetAutomationMlIdProperty(communicationInterface.ID);
				networkInterface.SetAutomationMlCommunicationInterfaceIdProperty(communicationInterface.ID);
				ConnectInterfacesAndPorts(node, communicationInterface, networkInterface, networkType);
			}
		}

		/// <summary>
		/// Address and subnet mask are always set. Running mode and the subnet connection are set
		/// only when the node has a subnet type, an internal link from the node to a subnet exists,
		/// and the project holds a subnet with the link's target id; if any is missing, the running
		/// mode is left as it was.
		/// </summary>
		private void ConnectInterfacesAndPorts(INode node, ICommunicationInterface communicationInterface, Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface, string networkType)
		{
			SetNetworkInterfaceProperties(node, networkInterface);

			var subnetType = node.GetSubnetTypeFromNodeAttributes();
			if (string.IsNullOrEmpty(subnetType))
				return;

			var subnetLink = GetInterfaceSubnetLink(node);
			if (subnetLink == null)
				return;

			var subnet = GetSubnet(subnetLink);
			if (subnet == null)
				return;

			SetRunningMode(communicationInterface, networkInterface, networkType);

			// The subnet is matched to a local network by name only within networks of the same
			// type.
			SetNetworkInterfaceConnection(networkInterface, subnet.Name, networkType);
		}

		public override void ConvertDevice(IDevice automationDevice, Project tstProject)
		{
			var device = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);
			device.SetAutomationMlIdProperty(automationDevice.ID);

			var articles = ArticlesOf(automationDevice);
			// A device counts as fail-safe only if at least one article is both fail-safe and
			// SIL3; fail-safe alone is not enough.
			if (IsFailSafe(articles))
				DevicePropertiesHelper.SetFailsafeProperty(DeviceFactory);

			if (IsSiplus(articles))
				DevicePropertiesHelper.SetSiplusProperty(DeviceFactory);

			if (IsActiveBackplaneBus(articles))
			{
				// Cannot throw, because the surrounding check has already found a matching
				// article.
				var activeBackplaneBusArticle = GetActiveBackplaneBusArticle(articles);
				ActiveBackplaneBusHelper.SetActiveBackplaneProperty(DeviceFactory);
				ActiveBackplaneBusHelper.SetActiveBackplaneSlotProperty(activeBackplaneBusArticle, DeviceFactory);
			}

			// Racks and modules are left to the derived class, after all device-level properties
			// are set.
			AddRackWithItems(automationDevice, device);
		}

		/// <summary>
		/// A Rack target gets the new article in the given slot; any other article is treated as a
		/// module and the new article is placed inside it. IEC designations are stored as named
		/// properties only when non-null, and are also copied into the equipment identifiers.
		/// </summary>
		protected Article CreateArticle(Article article, string slotPosition, IDeviceItem deviceItem, string mlfb)
		{
			var rack = article as Rack;
			var newArticle = rack == null
				? DeviceFactory.AddArticleIntoModule(article, slotPosition, mlfb)
				: DeviceFactory.AddArticle(rack, slotPosition, mlfb);

			if (deviceItem.LocationIdentifierIec != null)
				newArticle["LocationIdentifier IEC"] = deviceItem.LocationIdentifierIec;
			if (deviceItem.PlantDesignationIec != null)
				newArticle["PlantDesignation IEC"] = deviceItem.PlantDesignationIec;
			if (deviceItem.ProductDesignationIec != null)
				newArticle["ProductDesignation IEC"] = deviceItem.ProductDesignationIec;

			newArticle.SetAutomationMlIdProperty(deviceItem.ID);
			SetEquipmentIdentifierFromDeviceItem(newArticle, deviceItem);

			return newArticle;
		}

		/// <summary>
		/// Adds an article not tied to a slot; a null result from the factory is passed on and no
		/// properties are set.
		/// </summary>
		protected Article CreateArticle(IDeviceItem deviceItem, string mlfb)
		{
			var article = DeviceFactory.AddArticle(mlfb);
			if (article == null)
				return null;

			article.SetAutomationMlIdProperty(deviceItem.ID);
			SetEquipmentIdentifierFromDeviceItem(article, deviceItem);

			return article;
		}

		/// <summary>
		/// The interface is named after the label, falling back to the name, and gets one port per
		/// ICommunicationPort element. It is attached to the article before its ports are added to
		/// the graph. An empty network type returns null and creates nothing.
		/// </summary>
		private Cyravex.Business.SelectionTool.Model.Network.NetworkInterface CreateNetworkInterfaceAndPorts(Article article,
			ICommunicationInterface communicationInterface, string networkType)
		{
			if (string.IsNullOrEmpty(networkType))
				return null;

			var networkInterface = SolutionFactory.CreateNetworkInterface(
				!string.IsNullOrEmpty(communicationInterface.Label) ? communicationInterface.Label : communicationInterface.Name,
				networkType, communicationInterface.PositionNumber);

			var ports = new List<Cyravex.Business.SelectionTool.Model.Network.Port>();
			foreach (var commPort in communicationInterface.Elements.OfType<ICommunicationPort>().ToList())
			{
				var portName = !string.IsNullOrEmpty(commPort.Label) ? commPort.Label : commPort.Name;
				// The plug type group depends only on the interface's network type, so every port
				// of one interface gets the same group.
				var defaultPlugTypeGroup = GetDefaultPortPlugTypeGroup(networkInterface);
				var port = SolutionFactory.CreatePort(portName, networkInterface, defaultPlugTypeGroup, commPort.PositionNumber);
				ports.Add(port);
			}

			article.Add(networkInterface, LocalSolutionGraph);
			LocalSolutionGraph.AddPorts(networkInterface, ports);

			return networkInterface;
		}

		/// <summary>
		/// Ethernet maps to an RJ45 plug group and Profibus to an RS485 group; any other type, such
		/// as AsInterface, gives null.
		/// </summary>
		private static string GetDefaultPortPlugTypeGroup(Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface)
		{
			string defaultPlugTypeGroup = null;
			if (networkInterface.NetworkType == "Ethernet")
				defaultPlugTypeGroup = "PlugType_IE_RJ45";
			if (networkInterface.NetworkType == "Profibus")
				defaultPlugTypeGroup = "PlugType_PB_RS485";

			return defaultPlugTypeGroup;
		}

		/// <summary>
		/// Returns the first internal link in the project whose source is this node and whose
		/// target type is a subnet, or null.
		/// </summary>
		private IInternalLink GetInterfaceSubnetLink(INode node)
		{
			var nodeId = node.ID;

			var linkTypes = AutomationMlFactory.CreateInternalLinkTypes();

			var subnetLink = AutomationProjectInternalLinks.FirstOrDefault(l
				=> l.SourceId == nodeId
				   && l.TargetType == linkTypes.Subnet);

			return subnetLink;
		}

		private static IIoSystem GetIoSystem(ICommunicationInterface communicationInterface)
		{
			// A communication interface that has an IoSystem element is treated as a master in
			// SetRunningMode.
			return communicationInterface.Elements.OfType<IIoSystem>()?.FirstOrDefault();
		}

		/// <summary>
		/// An Ethernet request also returns Profinet interfaces, listed after the Ethernet ones.
		/// Any type other than the three listed gives an empty list.
		/// </summary>
		private IEnumerable<Cyravex.Business.SelectionTool.Model.Network.NetworkInterface> GetNetworkInterfaces(Article article, string networkType)
		{
			var networkInterfaces = new List<Cyravex.Business.SelectionTool.Model.Network.NetworkInterface>();

			switch (networkType)
			{
				case "Ethernet":
					networkInterfaces.AddRange(Cyravex.Business.SelectionTool.Model.Network.NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string>() { "Ethernet" }));
					networkInterfaces.AddRange(Cyravex.Business.SelectionTool.Model.Network.NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string>() { "Profinet" }));
					break;
				case "Profibus":
					networkInterfaces.AddRange(Cyravex.Business.SelectionTool.Model.Network.NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string>() { "Profibus" }));
					break;
				case "AsInterface":
					networkInterfaces.AddRange(Cyravex.Business.SelectionTool.Model.Network.NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string>() { "AsInterface" }));
					break;
			}
			return networkInterfaces;
		}

		protected int GetRackCount(Device device)
		{
			// Counts only racks that the device holds as unplugged articles.
			return device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).Count();
		}

		private ISubnet GetSubnet(IInternalLink internalLink)
		{
			var subnet = AutomationProject.GetSubnets()
				.FirstOrDefault(s => s.ID == internalLink.TargetId);
			return subnet;
		}

		/// <summary>
		/// Null or empty types give false; otherwise the type must equal "CPU" exactly, including
		/// case.
		/// </summary>
		protected static bool IsCpuDeviceItem(IDeviceItem deviceItem)
		{
			if (string.IsNullOrEmpty(deviceItem.DeviceItemType))
				return false;

			return deviceItem.DeviceItemType == "CPU";
		}

		protected bool IsImCpuDeviceItem(IDeviceItem cpuDeviceItem)
		{
			// A null item gives false instead of a lookup.
			if (cpuDeviceItem == null)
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
			// Any one qualifying article is enough.
			return articles.Any(article => _failsafeService.IsFailsafe(article.Mlfb) && _failsafeService.IsSil3(article.Mlfb));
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
			// Throws if no article is in the group, so callers check IsActiveBackplaneBus first,
			// as ConvertDevice does.
			return articles.First(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ActiveBackplaneBus"));
		}

		/// <summary>
		/// Copies the article's EquipmentLocation, EquipmentUnit and EquipmentLabel values onto a
		/// graph node; a missing key passes null to the setter. A null device or article does
		/// nothing.
		/// </summary>
		protected void SetEquipmentIdentifierFromAccessory(Graph.INode device, Article article)
		{
			if (device == null || article == null)
				return;

			article.TryGetValue("EquipmentLocation", out var locationObj);
			device.SetEquipmentIdentifierProperty(locationObj?.ToString(), EquipmentTypeEnum.Location);

			article.TryGetValue("EquipmentUnit", out var unitObj);
			device.SetEquipmentIdentifierProperty(unitObj?.ToString(), EquipmentTypeEnum.Unit);

			article.TryGetValue("EquipmentLabel", out var labelObj);
			device.SetEquipmentIdentifierProperty(labelObj?.ToString(), EquipmentTypeEnum.Label);
		}

		protected void SetEquipmentIdentifierFromDeviceItem(Article article, IDeviceItem deviceItem)
		{
			// Location comes from the location identifier, Unit from the plant designation and
			// Label from the product designation.
			article.SetEquipmentIdentifierProperty(deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
			article.SetEquipmentIdentifierProperty(deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);
			article.SetEquipmentIdentifierProperty(deviceItem.ProductDesignationIec, EquipmentTypeEnum.Label);
		}

		private void SetNetworkInterfaceConnection(Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface, string subnet,
			string networkType)
		{
			// If no network of this type has the subnet's name, the interface stays unconnected.
			var network = LocalSolutionGraph.GetNetworks(networkType).FirstOrDefault(net => net.Name == subnet);
			if (null != network)
				LocalSolutionGraph.Connect(networkInterface, network);
		}

		private static void SetNetworkInterfaceProperties(INode interfaceNode, Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface)
		{
			
			// The raw node address is converted through the helper using the node type.
			var address = TstStructureHelper.GetNetworkAddress(interfaceNode.NetworkAddress,interfaceNode.Type) ;
			
			networkInterface.Address = address;
			networkInterface.SubnetMask = interfaceNode.SubnetMask;
		}

		private static void SetRunningMode(ICommunicationInterface communicationInterface, Cyravex.Business.SelectionTool.Model.Network.NetworkInterface networkInterface, string networkType)
		{
			// With an IoSystem, the interface becomes master for its network type and stores the
			// IoSystem ID; without one, it becomes slave.
			var ioSystem = GetIoSystem(communicationInterface);
			if (ioSystem != null)
			{
				networkInterface["AutomationMlIoSystemId"] = ioSystem.ID;
				networkInterface.RunningMode = Cyravex.Business.SelectionTool.Model.Network.RunningModes.GetMaster(networkType);
			}
			else
				networkInterface.RunningMode = Cyravex.Business.SelectionTool.Model.Network.RunningModes.GetSlave(networkType);
		}


		/// <summary>
		/// With a label, only an interface whose name equals the label is returned, so ports X6 and
		/// X7 map to their own interfaces. Without a label, the first interface of the type is
		/// returned, or null if there is none.
		/// </summary>
		private Cyravex.Business.SelectionTool.Model.Network.NetworkInterface TryGetNetworkInterface(Article article, ICommunicationInterface communicationInterface,
			string networkType)
		{
			var name = communicationInterface.Label;

			if (!string.IsNullOrEmpty(name))
			{
				return GetNetworkInterfaces(article, networkType).FirstOrDefault(ni => ni.Name == name);
			}

			return GetNetworkInterfaces(article, networkType).FirstOrDefault();
		}

		protected static void TrySetDeviceName(IDevice automationDevice, Device tstDevice)
		{
			//Koppelkopf hat nicht den Produktnamen als Namen, sondern seinen Typnamen (CPU 1516HF-2 PN) stattdessen Namen des HeadModules nehmen
			var deviceItem = automationDevice.GetDeviceItems()
				.FirstOrDefault(item => item.DeviceItemType != null && (item.DeviceItemType == "HeadModule" || item.DeviceItemType == "CPU"));
			// If no HeadModule or CPU item exists, the device keeps its current name.
			if (deviceItem == null)
				return;

			// For example, an item named "IM1" with type name "T1" gives the device name
			// "IM1[T1]".
			tstDevice.Name = deviceItem.Name + "[" + deviceItem.TypeName + "]";
		}

		/// <summary>
		/// Called last by ConvertDevice, after the device exists and its device-level properties
		/// are set.
		/// </summary>
		protected abstract void AddRackWithItems(IDevice automationDevice, Device tstDevice);
	}
}
