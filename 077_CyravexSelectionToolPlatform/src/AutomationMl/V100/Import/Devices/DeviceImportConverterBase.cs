// Missing from the first commit: V100's base of the device import converters, written from V110's against the APC 1.0 model.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Pro;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

/// <summary>
/// Subclasses implement AddRackWithItems to place the device's racks and modules. ConvertDevice
/// drives that, and subclasses use CreateArticle and BuildNetworkInterfacesAndPorts as their
/// building blocks.
/// </summary>
internal abstract class DeviceImportConverterBase : ImportConverterBase
{
    /// <summary>
    /// Used only by IsFailSafe.
    /// </summary>
    private readonly IFailsafeService _failsafeService = null!;

    protected DeviceImportConverterBase(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId
    )
        : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
    {
        _failsafeService = failsafeService;
        // The factory is bound to LocalSolutionGraph, which the base constructor sets before this
        // body runs. Every device and article this converter creates goes through this one
        // factory.
        DeviceFactory = deviceFactoryService.GetFactory(deviceTypeId, LocalSolutionGraph);
    }

    protected IDeviceFactory DeviceFactory { get; }

    protected abstract void AddRackWithItems(IDevice automationDevice, Device tstDevice);

    protected void BuildNetworkInterfacesAndPorts(Device device, IEnumerable<ICommunicationInterface> communicationInterfaces, Article article)
    {
        foreach (var communicationInterface in communicationInterfaces)
        {
            // Get node-object by automation ml id
            var node = TstStructureHelper.GetDeviceItemNodes(communicationInterface).FirstOrDefault();
            // Only the interface's first direct node is used. With no node, the network type is
            // null, no interface is found or created, and the loop skips the interface, so
            // ConnectInterfacesAndPorts never gets a null node.
            var networkType = TstStructureHelper.GetNetworkTypeFromNodeAttributes(node);

            // An existing interface of the matching type on the article is reused before a new one
            // is created, so the same interface is not added twice.
            var networkInterface = TryGetNetworkInterface(article, communicationInterface, networkType) ??
                                   CreateNetworkInterfaceAndPorts(article, communicationInterface, networkType);

            if (null == networkInterface)
                continue;

            // The same AML ID is stored under both properties; later steps can find the interface
            // by either one.
            AutomationMlStructureHelper.SetAutomationMlIdProperty(networkInterface, communicationInterface.ID);
            AutomationMlStructureHelper.SetAutomationMlCommunicationInterfaceIdProperty(networkInterface, communicationInterface.ID);

            ConnectInterfacesAndPorts(node, communicationInterface, networkInterface, networkType);
        }
    }

    private void ConnectInterfacesAndPorts(INode node, ICommunicationInterface communicationInterface, NetworkInterface networkInterface, string networkType)
    {
        // Address and subnet mask are always copied. The running mode and subnet connection are
        // set only when the node has a subnet type, a subnet link exists, and the linked subnet is
        // found in the project.
        SetNetworkInterfaceProperties(node, networkInterface);

        // If the network interface has no subnet connection it has to skip connecting to the subnet
        if (string.IsNullOrEmpty(AutomationMlStructureHelper.GetSubnetTypeFromNodeAttributes(node)))
            return;

        var link = GetInterfaceSubnetLink(node);
        if (null == link)
            return;

        var subnet = GetSubnet(link);
        if (null == subnet)
            return;

        // The running mode is set before connecting, and only for interfaces that reach a subnet.
        SetRunningMode(communicationInterface, networkInterface, networkType);
        SetNetworkInterfaceConnection(networkInterface, subnet.Name, networkType);
    }

    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        // The failsafe and SIPLUS flags are applied to the factory after the device exists and
        // before AddRackWithItems adds any racks or items.
        var tstDevice = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);

        AutomationMlStructureHelper.SetAutomationMlIdProperty(tstDevice, automationDevice.ID);

        if (IsFailSafe(automationDevice)) DevicePropertiesHelper.SetFailsafeProperty(DeviceFactory);
        if (IsSiplus(automationDevice)) DevicePropertiesHelper.SetSiplusProperty(DeviceFactory);

        AddRackWithItems(automationDevice, tstDevice);
    }

    protected Article CreateArticle(Article article, string slotPosition, IDeviceItem deviceItem, string mlfb)
    {
        Article tstArticle;

        // A rack takes the new article into the given slot; any other article is treated as a
        // module that the new article is plugged into.
        if (article is Rack rack)
            // Article is on a rack.
            tstArticle = DeviceFactory.AddArticle(rack, slotPosition, mlfb);
        else
            // Module is plugged-in.
            tstArticle = DeviceFactory.AddArticleIntoModule(article, slotPosition, mlfb);

        // The IEC identifiers are copied as raw properties only when they are non-null, and they
        // are also stored as equipment identifiers below.
        if (null != deviceItem.LocationIdentifierIec)
            tstArticle["LocationIdentifier IEC"] = deviceItem.LocationIdentifierIec;

        if (null != deviceItem.PlantDesignationIec)
            tstArticle["PlantDesignation IEC"] = deviceItem.PlantDesignationIec;

        AutomationMlStructureHelper.SetAutomationMlIdProperty(tstArticle, deviceItem.ID);
        SetEquipmentIdentifierFromDeviceItem(tstArticle, deviceItem);

        return tstArticle;
    }

    /// <summary>
    /// Creates an article without connecting it to a module, so that it may be added to the unplugged articles later
    /// </summary>
    protected Article CreateArticle(IDeviceItem deviceItem, string mlfb)
    {
        // The factory may return no article; this overload then returns null, and callers have to
        // check for it.
        var tstArticle = DeviceFactory.AddArticle(mlfb);

        if (null == tstArticle) return null;

        AutomationMlStructureHelper.SetAutomationMlIdProperty(tstArticle, deviceItem.ID);
        SetEquipmentIdentifierFromDeviceItem(tstArticle, deviceItem);

        return tstArticle;
    }

    private NetworkInterface CreateNetworkInterfaceAndPorts(
        Article article,
        ICommunicationInterface communicationInterface,
        string networkType
    )
    {
        // Unknown or empty network types produce no interface; BuildNetworkInterfacesAndPorts then
        // skips that communication interface.
        if (string.IsNullOrEmpty(networkType))
            return null;

        // The display name prefers the Label and falls back to the Name; ports below follow the
        // same rule.
        var networkInterface =
            SolutionFactory.CreateNetworkInterface(
                string.IsNullOrEmpty(communicationInterface.Label) ? communicationInterface.Name : communicationInterface.Label,
                networkType,
                communicationInterface.PositionNumber,
                false
            );

        var ports = new List<Port>();

        foreach (var communicationPort in communicationInterface.Elements.OfType<ICommunicationPort>().ToList())
        {
            var name = !string.IsNullOrEmpty(communicationPort.Label) ? communicationPort.Label : communicationPort.Name;
            var defaultPlugTypeGroup = GetDefaultPortPlugTypeGroup(networkInterface);
            var port = SolutionFactory.CreatePort(name, networkInterface, defaultPlugTypeGroup, communicationPort.PositionNumber);

            ports.Add(port);
        }

        // The interface is attached to the article before its ports are added to the graph.
        article.Add(networkInterface, LocalSolutionGraph);
        NetworkHelper.AddPorts(LocalSolutionGraph, networkInterface, ports);

        return networkInterface;
    }

    private static string GetDefaultPortPlugTypeGroup(NetworkInterface networkInterface)
    {
        // Ethernet uses RJ45 and Profibus uses RS485. AS-Interface and any other type get a null
        // plug type group.
        string result = null;

        if (networkInterface.NetworkType == "Ethernet")
            result = "PlugType_IE_RJ45";

        if (networkInterface.NetworkType == "Profibus")
            result = "PlugType_PB_RS485";

        return result;
    }

    private IInternalLink GetInterfaceSubnetLink(INode node)
    {
        var nodeId = node.ID;
        var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();

        // Searches all project internal links for the first one that starts at this node and
        // targets a subnet.
        return AutomationProjectInternalLinks.FirstOrDefault(l => l.SourceId == nodeId && l.TargetType == internalLinkTypes.Subnet);
    }

    private static IIoSystem GetIoSystem(ICommunicationInterface communicationInterface)
    {
        return communicationInterface.Elements.OfType<IIoSystem>().FirstOrDefault();
    }

    private IEnumerable<NetworkInterface> GetNetworkInterfaces(Article article, string networkType)
    {
        var result = new List<NetworkInterface>();

        // Ethernet also finds "Profinet" interfaces, listed after the Ethernet ones. A null or
        // unknown type yields an empty list, so TryGetNetworkInterface returns null.
        switch (networkType)
        {
            case "Ethernet":
                result.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "Ethernet" }, true));
                result.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "Profinet" }, true));
                break;

            case "Profibus":
                result.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "Profibus" }, true));
                break;

            case "AsInterface":
                result.AddRange(NetworkHelper.GetNetworkInterfaces(LocalSolutionGraph, article, new List<string> { "AsInterface" }, true));
                break;

            default:
                break;
        }

        return result;
    }

    protected int GetRackCount(Device device)
    {
        var racks = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph);

        return racks.Count();
    }

    private ISubnet GetSubnet(IInternalLink internalLink)
    {
        // The project's subnets are fetched on every call and matched by ID against the link's
        // target.
        var subnets = AutomationMlStructureHelper.GetSubnets(AutomationProject);

        return subnets.FirstOrDefault(s => s.ID == internalLink.TargetId);
    }

    protected static bool IsCpuDeviceItem(IDeviceItem deviceItem)
    {
        if (string.IsNullOrEmpty(deviceItem.DeviceItemType))
            return false;

        // Only the exact, case-sensitive value "CPU" counts.
        return deviceItem.DeviceItemType == "CPU";
    }

    private bool IsFailSafe(IDevice automationDevice)
    {
        // Check any article of device
        return AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, automationDevice)
            .Any(article => _failsafeService.IsFailsafe(article.Mlfb) && _failsafeService.IsSil3(article.Mlfb));
    }

    protected bool IsImCpuDeviceItem(IDeviceItem cpuDeviceItem)
    {
        // A missing CPU item is not an IM-with-CPU.
        if (null == cpuDeviceItem)
            return false;

        var mlfb = TstStructureHelper.GetArticleMlfb(cpuDeviceItem);

        return Et200ProHelper.IsImWitchCpu(ProductService, mlfb);
    }

    protected bool IsSiplus(IDevice automationDevice)
    {
        // Check any article of device
        return AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, automationDevice)
            .Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Siplus"));
    }

    protected void SetEquipmentIdentifierFromAccessory(Cyravex.Graph.INode device, Article article)
    {
        // Copies location, unit and label from the article's properties to the graph node. A
        // missing property passes null to the setter.
        if (device is null || article == null)
            return;

        article.TryGetValue("EquipmentLocation", out var equipmentLocation);
        AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, equipmentLocation?.ToString(), EquipmentTypeEnum.Location);

        article.TryGetValue("EquipmentUnit", out var equipmentUnit);
        AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, equipmentUnit?.ToString(), EquipmentTypeEnum.Unit);

        article.TryGetValue("EquipmentLabel", out var equipmentSequence);
        AutomationMlStructureHelper.SetEquipmentIdentifierProperty(device, equipmentSequence?.ToString(), EquipmentTypeEnum.Label);
    }

    protected void SetEquipmentIdentifierFromDeviceItem(Article article, IDeviceItem deviceItem)
    {
        // Only location and unit come from the device item; no label is set here.
        AutomationMlStructureHelper.SetEquipmentIdentifierProperty(article, deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
        AutomationMlStructureHelper.SetEquipmentIdentifierProperty(article, deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);
    }

    private void SetNetworkInterfaceConnection(NetworkInterface networkInterface, string subnet, string networkType)
    {
        // The interface is connected to the first network of that type whose name equals the
        // subnet name. When no such network exists, the interface stays unconnected.
        var network = NetworkHelper.GetNetworks(LocalSolutionGraph, networkType).FirstOrDefault(net => net.Name == subnet);


        if (null != network)
            NetworkHelper.Connect(LocalSolutionGraph, networkInterface, network);
    }

    /// <summary>
    /// Sets the address and the subnet-mask for a network interface.
    /// </summary>
    private static void SetNetworkInterfaceProperties(INode interfaceNode, NetworkInterface networkInterface)
    {
        // The node type picks the address rule; for AS-i this may append "A", as in
        // GetNetworkAddress.
        var networkAddress = TstStructureHelper.GetNetworkAddress(interfaceNode.NetworkAddress, interfaceNode.Type);

        networkInterface.Address = networkAddress;
        networkInterface.SubnetMask = interfaceNode.SubnetMask;
    }

    private static void SetRunningMode(ICommunicationInterface communicationInterface, NetworkInterface networkInterface, string networkType)
    {
        var ioSystem = GetIoSystem(communicationInterface);

        // An interface that owns an IO system becomes master and records the IO system's ID; every
        // other interface becomes slave.
        if (null != ioSystem)
        {
            networkInterface["AutomationMlIoSystemId"] = ioSystem.ID;
            networkInterface.RunningMode = RunningModes.GetMaster(networkType);
        }
        else
        {
            networkInterface.RunningMode = RunningModes.GetSlave(networkType);
        }
    }

    private NetworkInterface TryGetNetworkInterface(
        Article article,
        ICommunicationInterface communicationInterface,
        string networkType
    )
    {
        var label = communicationInterface.Label;

        // With a label there is no fallback to the first interface. For example, label "X1"
        // against interfaces "X1" and "X2" returns "X1", while "X3" returns null, so a new
        // interface is created.
        if (!string.IsNullOrEmpty(label))
        {
            // On some devices the communicationInterface has a Label, but no Subnet sub-element.
            // These have the same Label! For those cases we also compare the text of each
            // network interface name.
            return GetNetworkInterfaces(article, networkType)
                .FirstOrDefault(ni => ni.Name == label);
        }

        // Without a label, the first interface of the matching type is reused, whatever its name.
        return GetNetworkInterfaces(article, networkType).FirstOrDefault();
    }
}
