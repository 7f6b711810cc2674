/*
 * Turns a device from the solution graph into AutomationML device items: its racks, the modules
 * plugged into them, accessories, I/O channels, and communication interfaces with their ports,
 * nodes and IO systems. Control runs from GetDeviceItems to GetRackDeviceItems, then
 * GetRackWithModules for each rack, then CreateRackModuleItems and CreateModuleItem for each
 * plugged module. CreateModuleItem adds property values, then network interfaces through
 * AddModuleIoSystem, then channels. Subclasses change the output through virtual hooks such as
 * StoreChannelsInContainerObject, FilterAccessories, ModuleNetworkInterfaceFilter,
 * AdjustCommunicationInterface and AddPorts. The ExportState supplies the accessory flag and the
 * Profinet and Profibus system counters, so IO system numbers depend on the order in which
 * interfaces are exported.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Common.Export;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export;

/// <summary>
/// Each converter instance owns its own AutomationMlFactory, so every element it builds comes from
/// the same factory.
/// </summary>
internal abstract class ExportConverterBase : IExportConverter
{
    /// <summary>
    /// Accessory positions count up from this value, and the built-in channel container gets this
    /// same position.
    /// </summary>
    private const int AccessoryStartPositionNumber = 1;

    /// <summary>
    /// When true, AddChannels puts the channels into a nested built-in device item named after the
    /// module; otherwise it attaches them to the module item directly.
    /// </summary>
    protected virtual bool StoreChannelsInContainerObject => false;
    protected AutomationMlFactory AutomationMlFactory { get; } = new();

    protected ExportConverterBase(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
    {
        // The counters in this state are read and incremented by SetSystemNumber, so converters
        // given the same instance continue one numbering sequence.
        State = state;
        SolutionGraph = solutionGraph;
        ProductService = productService;
        EquipmentIdentifierService = equipmentIdentifierService;
    }

    public IEquipmentIdentifierService EquipmentIdentifierService { get; }
    protected IProductService ProductService { get; }
    protected ISolutionGraph SolutionGraph { get; }
    protected ExportState State { get; }

    protected void AddActiveBackplaneBus(Device device, List<IDeviceItem> deviceItems)
    {
        // Nothing is added unless the active backplane bus is active for this device.
        if (!ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device))
        {
            return;
        }

        var mlfb = ActiveBackplaneBusHelper.GetRackMlfb(device);

        // Every accessory anywhere in the graph whose Mlfb equals the rack Mlfb becomes its own
        // item at position 0. CreateRackModuleItems calls this before the slot loop, so these
        // items come before the modules.
        foreach (var accessory in SolutionGraph.GetIdentifiables().Where(
                         f => f is Article a && a.Mlfb == mlfb)
                     .OfType<Accessory>())
        {
            var extensionItem = AutomationMlFactory.CreateDeviceItem("ActiveBackplaneBus");
            AutomationMlAttributesHelper.AddAccessoryPropertyValues(ProductService, extensionItem, accessory, 0);
            deviceItems.Add(extensionItem);
        }
    }

    protected void AddAccessories(Device device, Article article, IDeviceItem moduleItem)
    {
        // The accessory export is switched on or off for the whole export by the state flag.
        if (!State.ExportAccessories)
        {
            return;
        }

        moduleItem.AddElements(GetAccessories(device, article));
    }

    protected void AddChannels(IDeviceItem moduleItem, Module module)
    {
        var interfaces = new List<IChannel>();
        // Digital addresses take precedence: a module that has them never gets analog channels.
        // Numbering restarts at 0 for each direction, so 2 inputs and 2 outputs give Channel_DI_0,
        // Channel_DI_1, Channel_DO_0, Channel_DO_1.
        if (AutomationMlStructureHelper.HasModuleDigitalAddresses(ProductService, module))
        {
            var channelCount =
                AutomationMlStructureHelper.GetDigitalInputChannelCount(ProductService, module);
            for (var channel = 0; channel < channelCount; channel++)
            {
                const bool digitalChannel = true;
                const bool isInput = true;
                var channelName = $"Channel_DI_{channel}";
                var amlChannel = AutomationMlFactory.CreateChannel(channelName, channel, isInput, digitalChannel);
                interfaces.Add(amlChannel);
            }

            channelCount = AutomationMlStructureHelper.GetDigitalOutputChannelCount(ProductService, module);
            for (var channel = 0; channel < channelCount; channel++)
            {
                const bool digitalChannel = true;
                const bool isInput = false;
                var channelName = $"Channel_DO_{channel}";
                var amlChannel = AutomationMlFactory.CreateChannel(channelName, channel, isInput, digitalChannel);
                interfaces.Add(amlChannel);
            }
        }
        else if (AutomationMlStructureHelper.HasModuleAnalogAddresses(ProductService, module))
        {
            var channelCount =
                AutomationMlStructureHelper.GetAnalogInputChannelCount(ProductService, module);
            for (var channel = 0; channel < channelCount; channel++)
            {
                const bool digitalChannel = false;
                const bool isInput = true;
                var channelName = $"Channel_AI_{channel}";
                var amlChannel = AutomationMlFactory.CreateChannel(channelName, channel, isInput, digitalChannel);
                interfaces.Add(amlChannel);
            }

            channelCount = AutomationMlStructureHelper.GetAnalogOutputChannelCount(ProductService, module);
            for (var channel = 0; channel < channelCount; channel++)
            {
                const bool digitalChannel = false;
                const bool isInput = false;
                var channelName = $"Channel_AO_{channel}";
                var amlChannel = AutomationMlFactory.CreateChannel(channelName, channel, isInput, digitalChannel);
                interfaces.Add(amlChannel);
            }
        }

        // A module without channels gets nothing, not even an empty container.
        if (!interfaces.Any())
        {
            return;
        }

        if (StoreChannelsInContainerObject)
        {
            // The container reuses the module name, is marked built-in and sits at position 1.
            var builtInItem = AutomationMlFactory.CreateDeviceItem(moduleItem.Name);
            builtInItem.BuiltIn = true;
            builtInItem.PositionNumber = AccessoryStartPositionNumber;
            builtInItem.AddInterfaces(interfaces);
            moduleItem.AddElement(builtInItem);
            return;
        }

        moduleItem.AddInterfaces(interfaces);
    }

    /// <summary>
    /// A null CPU is ignored, so the module item is simply not attached.
    /// </summary>
    protected static void AddElementToCpu(IDeviceItem? cpu, IDeviceItem moduleItem)
    {
        if (cpu != null)
        {
            cpu.AddElement(moduleItem);
        }
    }

    protected virtual void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module,
        Identifiable? overwriteIdentifiableForId = null)
    {
        foreach (var networkInterface in GetNetworkInterfaces(module).ToList())
        {
            var amlInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface, overwriteIdentifiableForId);
            AutomationMlAttributesHelper.AddCommunicationPropertyValues(amlInterface, networkInterface, module);
            AdjustCommunicationInterface(amlInterface, networkInterface);

            // The elements are copied into a list, extended by the steps below, and written back
            // only by ReplaceElements at the end of the loop body.
            var interfaceElements = amlInterface.Elements.ToList();
            AddPorts(interfaceElements, networkInterface);

            // This depends only on the device, so it gives the same answer for every interface in
            // the loop.
            var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
            var networkInterfaceIsMaster = IsNetworkInterfaceMaster(networkInterface);
            var networkInterfaceConnected = IsNetworkInterfaceConnected(networkInterface);

            // A logical endpoint is added only when the device is not an IO controller and the
            // interface is not a master.
            if (!isIoController && !networkInterfaceIsMaster)
            {
                CreateCommunicationInterfaceLogicalEndpoint(amlInterface);
            }

            AddNode(moduleItem, interfaceElements, networkInterface);
            // The Profinet IO system needs an IO controller device and a connected interface, but
            // the network type is not checked. The Profibus check below needs master mode, the
            // Profibus type and a connection, so both systems can be added to one interface.
            if (isIoController && networkInterfaceConnected)
            {
                AddProfinetIoSystem(interfaceElements, networkInterface);
            }

            if (networkInterfaceIsMaster && networkInterface.NetworkType == "Profibus" && networkInterfaceConnected)
            {
                AddProfibusIoSystem(interfaceElements, networkInterface);
            }

            amlInterface.ReplaceElements(interfaceElements);
            moduleItem.AddElement(amlInterface);
        }
    }

    /// <summary>
    /// Hook that does nothing by default. It runs after the communication property values are set
    /// and before ports and the node are added.
    /// </summary>
    protected virtual void AdjustCommunicationInterface(ICommunicationInterface amlInterface,
        NetworkInterface tstInterface)
    {
    }

    protected void AddNode(IDeviceItem deviceItem, ICollection<IModelBase> interfaceElements,
        NetworkInterface networkInterface)
    {
        // For AS-Interface the address is recalculated and can become null when the device item
        // has no Mlfb.
        var address = networkInterface.Address;
        if (networkInterface.NetworkType == "AsInterface")
        {
            address = GetAsiNetworkAddress(deviceItem, networkInterface);
        }

        var networkNode = AutomationMlFactory.CreateNode(networkInterface.Name, networkInterface.NetworkType, address,
            networkInterface.SubnetMask);

        // The node ID is stored on the source interface under "AutomationMlNodeId", so it can be
        // read back from the graph later.
        networkInterface.SetProperty("AutomationMlNodeId", networkNode.ID);

        interfaceElements.Add(networkNode);
    }

    protected virtual void AddPorts(
        ICollection<IModelBase> communicationInterfaceElements,
        NetworkInterface networkInterface)
    {
        // Without a parent article no ports are added.
        var parentArticle = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface);

        if (parentArticle == null)
        {
            return;
        }

        // Connectors that are children of the interface; used below to find the graph port that
        // matches each exported port.
        var parentArticleConnectors = SolutionGraph.GetChildren<Identifiable>(networkInterface)
            .OfType<IConnector>().ToList();

        // Only ports whose own interface is Ethernet or Profinet are exported.
        foreach (var filteredPort in NetworkHelper.GetPorts(SolutionGraph, networkInterface)
                     .Where(p => p.NetworkInterface.NetworkType is "Ethernet" or "Profinet"))
        {
            var port = AutomationMlFactory.CreatePort(filteredPort);
            communicationInterfaceElements.Add(port);

            // GetPort is called for every connector on each pass, and each call scans all
            // associations. When a match is found, the AutomationML port ID is written onto the
            // graph port.
            var originalPort = parentArticleConnectors.Select(GetPort)
                .FirstOrDefault(port => port != null && filteredPort.Id == port.Id);

            if (originalPort is not null)
            {
                AutomationMlStructureHelper.SetAutomationMlPortIdProperty(originalPort, port.ID);
            }
        }
    }

    protected void AddProfibusIoSystem(ICollection<IModelBase> interfaceElements, NetworkInterface networkInterface)
    {
        // Numbered from the Profibus counter, which is separate from the Profinet counter.
        var dpMasterSystem = AutomationMlFactory.CreateIoSystem("DP-Mastersystem");
        SetProfibusNumber(dpMasterSystem);

        interfaceElements.Add(dpMasterSystem);

        networkInterface.SetProperty("AutomationMlIoSystemId", dpMasterSystem.ID);
    }

    protected void AddProfinetIoSystem(ICollection<IModelBase> interfaceElements, NetworkInterface networkInterface)
    {
        ArgumentNullException.ThrowIfNull(interfaceElements);

        var pnMasterSystem = AutomationMlFactory.CreateIoSystem("PROFINET IO-System");

        SetProfinetNumber(pnMasterSystem);

        interfaceElements.Add(pnMasterSystem);

        // As with the node ID, the IO system ID is stored on the source interface.
        networkInterface.SetProperty("AutomationMlIoSystemId", pnMasterSystem.ID);
    }

    /// <summary>
    /// The rack type identifier is replaced only when the article property "AmlRackTypeIdentifier"
    /// exists for the device type ID; otherwise the value set earlier is kept.
    /// </summary>
    protected void ChangeRackTypeIdentifier(Device device, IDeviceItem rackItem)
    {
        var deviceId = device.DeviceTypeId;
        var value = ProductService.GetArticlePropertyValue(deviceId, "AmlRackTypeIdentifier");

        if (value.IsNull)
        {
            return;
        }

        rackItem.TypeIdentifier = value.AsString();
    }

    /// <summary>
    /// Same override as the overload above, but looked up by the article Mlfb.
    /// </summary>
    protected void ChangeRackTypeIdentifier(Article article, IDeviceItem rackItem)
    {
        var value = ProductService.GetArticlePropertyValue(article.Mlfb, "AmlRackTypeIdentifier");

        if (value.IsNull)
        {
            return;
        }

        rackItem.TypeIdentifier = value.AsString();
    }

    /// <summary>
    /// Only the first interface from the module's GetNetworkInterfaces is used, without the type
    /// and virtual filters. Null is returned when there is none or the factory returns none. Unlike
    /// AddModuleIoSystem, this adds no logical endpoint and no Profinet IO system, and it does not
    /// call AdjustCommunicationInterface.
    /// </summary>
    protected ICommunicationInterface? CreateCommunicationInterfaceItem(Module module, int dpPositionNumber, string typeName)
    {
        var iface = module.GetNetworkInterfaces(SolutionGraph).FirstOrDefault();

        if (iface == null)
        {
            return null;
        }

        var item = AutomationMlFactory.CreateCommunicationInterface(iface, null);
        if (item == null)
        {
            return null;
        }

        // This sets the type name, an "OrderNumber:" type identifier, the given position and
        // BuiltIn false, and clears the label.
        SetMissingProperties(item, module, dpPositionNumber, typeName);

        var interfaceElements = item.Elements.ToList();

        AddPorts(interfaceElements, iface);

        var networkInterfaceIsMaster = IsNetworkInterfaceMaster(iface);
        var networkInterfaceConnected = IsNetworkInterfaceConnected(iface);

        // The interface item itself is passed as the device item, so the AS-Interface Mlfb lookup
        // uses it.
        AddNode(item, interfaceElements, iface);

        if (networkInterfaceIsMaster && iface.NetworkType == "Profibus" && networkInterfaceConnected)
        {
            AddProfibusIoSystem(interfaceElements, iface);
        }

        item.ReplaceElements(interfaceElements);
        return item;
    }

    protected void CreateCommunicationInterfaceLogicalEndpoint(ICommunicationInterface communicationInterface)
    {
        // Any existing logical endpoint is replaced by one linked to the factory's interface link
        // type.
        var internalLinkType = AutomationMlFactory.CreateInternalLinkTypes();
        var logicalEndPoint = AutomationMlFactory.CreateLogicalEndpoint(internalLinkType.Interface);
        communicationInterface.ReplaceLogicalEndpoint(logicalEndPoint);
    }

    /// <summary>
    /// Order: base module properties, head-module extras, network interfaces, then channels. Only
    /// Module articles get channels.
    /// </summary>
    protected virtual IDeviceItem CreateModuleItem(Device device, Article article)
    {
        var moduleItem = AutomationMlFactory.CreateDeviceItem(article.Name);
        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, moduleItem,
            EquipmentIdentifierService, article);
        if (AutomationMlStructureHelper.IsHeadModule(ProductService, article))
        {
            AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, moduleItem, article);
        }

        AddModuleIoSystem(device, moduleItem, article);

        if (article is Module module)
        {
            AddChannels(moduleItem, module);
        }

        return moduleItem;
    }

    protected virtual IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack? rack,
        bool withConnectionReceiver)
    {
        if (rack == null)
        {
            // A missing rack yields an empty list.
            return [];
        }

        // Hidden slots are dropped here, and empty slots are skipped in the loop.
        var slots = rack.GetSlots(SolutionGraph).Where(f => f is { Visible: true }).ToList();
        var items = new List<IDeviceItem>();

        AddActiveBackplaneBus(device, items);

        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);
            if (module == null)
            {
                continue;
            }

            var moduleItem = CreateModuleItem(device, module);
            // Accessories are added to each module item before it goes into the list.
            AddAccessories(device, module, moduleItem);
            items.Add(moduleItem);
        }

        return items;
    }

    /// <summary>
    /// Hook that keeps every accessory by default.
    /// </summary>
    protected virtual IEnumerable<Article> FilterAccessories(IEnumerable<Article> accessories)
    {
        return accessories;
    }

    protected virtual IEnumerable<IDeviceItem> GetAccessories(Device device, Article article)
    {
        var accessories = article.GetAccessories(SolutionGraph);
        var filteredAccessories = FilterAccessories(accessories);
        var deviceItemList = new List<IDeviceItem>();
        // Positions follow the filtered order from 1 upward, so three accessories get 1, 2 and 3.
        var position = AccessoryStartPositionNumber;

        foreach (var accessory in filteredAccessories)
        {
            deviceItemList.Add(GetAccessoryDeviceItem(accessory, position));
            position++;
        }

        return deviceItemList;
    }

    private IDeviceItem GetAccessoryDeviceItem(Article accessory, int position)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(accessory.Name);
        AutomationMlAttributesHelper.AddAccessoryPropertyValues(ProductService, deviceItem, accessory, position);

        return deviceItem;
    }

    /// <summary>
    /// Returns null when the device item has no Mlfb. AS-i masters keep the interface address;
    /// slaves get an address computed from the Mlfb and the original address.
    /// </summary>
    private string? GetAsiNetworkAddress(IDeviceItem deviceItem, NetworkInterface networkInterface)
    {
        var address = networkInterface.Address;
        var mlfb = TstStructureHelper.GetArticleMlfb(deviceItem);
        if (string.IsNullOrEmpty(mlfb))
        {
            return null;
        }

        var isMaster = ProductService.IsMemberOfArticleGroup(mlfb, "AsiMaster");
        return isMaster ? address : AutomationMlStructureHelper.GetAsiSlaveNetworkAddress(mlfb, address);
    }

    /// <summary>
    /// Only the four supported network types pass. The default hook then drops virtual interfaces.
    /// </summary>
    protected IEnumerable<NetworkInterface> GetNetworkInterfaces(Identifiable article)
    {
        return SolutionGraph.GetChildren<NetworkInterface>(article)
            .Where(ni => ni.NetworkType is "Profinet" or "Ethernet" or "Profibus" or "AsInterface")
            .Where(f => ModuleNetworkInterfaceFilter(f, article));
    }

    /// <summary>
    /// Returns the first Port among all associations whose target is this connector, or null.
    /// </summary>
    protected Port? GetPort(IConnector connector)
    {
        return SolutionGraph.GetIdentifiableAssociations()
            .Where(assoc => assoc.Target.Id == connector.Id)
            .OfType<Port>().FirstOrDefault();
    }

    protected virtual IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        // The rack number is its zero-based index in the order these racks are returned.
        var racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
        var rackDeviceItems = new List<IDeviceItem>();
        for (int i = 0, count = racks.Count; i < count; i++)
        {
            var rackWithModules = GetRackWithModules(device, racks[i], i);
            rackDeviceItems.Add(rackWithModules);
        }

        return rackDeviceItems;
    }

    protected virtual IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        var rackItem = AutomationMlFactory.CreateDeviceItem(rack.Name);
        // With the active backplane bus, the device's rack Mlfb is used; an empty result falls
        // back to the rack's own Mlfb.
        var mlfb = ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device)
            ? ActiveBackplaneBusHelper.GetRackMlfb(device)
            : rack.Mlfb;

        if (string.IsNullOrEmpty(mlfb))
        {
            mlfb = rack.Mlfb;
        }

        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, EquipmentIdentifierService,
            mlfb, rackNumber, rackItem, rack);

        // The device overload is used, so the identifier is looked up by device type, not by rack
        // Mlfb.
        ChangeRackTypeIdentifier(device, rackItem);

        var moduleItems = CreateRackModuleItems(device, rack, false);
        rackItem.ReplaceElements(moduleItems);
        return rackItem;
    }

    /// <summary>
    /// An interface counts as connected when it appears in any of the four connection lists.
    /// Ethernet and AS-i connections are matched on their interface, Profinet on either end, and
    /// Profibus only as source.
    /// </summary>
    protected bool IsNetworkInterfaceConnected(NetworkInterface networkInterface)
    {
        var isEthernetConnected =
            TstStructureHelper.GetEthernetConnections(SolutionGraph)
                .Any(conn => conn.NetworkInterface.Id == networkInterface.Id);

        var isProfinetConnected =
            TstStructureHelper.GetProfinetConnections(SolutionGraph)
                .Any(conn => conn.Source.Id == networkInterface.Id || conn.Target.Id == networkInterface.Id);

        var isProfibusConnected =
            TstStructureHelper.GetProfibusConnections(SolutionGraph)
                .Any(conn => conn.Source.Id == networkInterface.Id);

        var isAsiConnected =
            TstStructureHelper.GetAsiConnections(SolutionGraph)
                .Any(conn => conn.NetworkInterface.Id == networkInterface.Id);

        return isEthernetConnected || isProfinetConnected || isProfibusConnected || isAsiConnected;
    }

    protected static bool IsNetworkInterfaceMaster(NetworkInterface networkInterface)
    {
        // Only the exact running mode "Master" counts.
        return networkInterface.RunningMode == "Master";
    }

    protected virtual bool ModuleNetworkInterfaceFilter(NetworkInterface fi, Identifiable article)
    {
        return !fi.IsVirtual;
    }

    private static void SetMissingProperties(
        ICommunicationInterface communicationInterface,
        Module module,
        int dpPositionNumber,
        string typeName)
    {
        communicationInterface.TypeName = typeName;
        communicationInterface.TypeIdentifier =
            "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(module.Mlfb);
        communicationInterface.Label = null;
        communicationInterface.PositionNumber = dpPositionNumber;
        communicationInterface.BuiltIn = false;
    }

    private void SetProfibusNumber(IIoSystem dpMasterSystem)
    {
        SetSystemNumber(dpMasterSystem, State.ProfibusSystemCounter);
    }

    private void SetProfinetNumber(IIoSystem pnMasterSystem)
    {
        SetSystemNumber(pnMasterSystem, State.ProfinetSystemCounter);
    }

    /// <summary>
    /// The system takes the counter's current value, then the counter is incremented, so the next
    /// IO system numbered from the same counter continues the sequence.
    /// </summary>
    private static void SetSystemNumber(IIoSystem masterSystem, SystemCounter counter)
    {
        masterSystem.Number = counter.Get();
        counter.Increment();
    }

    public virtual IDevice CreateDevice(Device device)
    {
        // A null device raises AutomationMlException instead of reaching the factory.
        if (null == device)
        {
            throw new AutomationMlException("Device is not set.");
        }

        var amlDevice = AutomationMlFactory.CreateDevice(device);
        AutomationMlAttributesHelper.AddDevicePropertyValues(amlDevice, device.DeviceTypeId);

        return amlDevice;
    }

    public virtual IEnumerable<IDeviceItem> GetDeviceItems(Device device)
    {
        // The result holds rack items only; the device element itself comes from CreateDevice.
        var items = GetRackDeviceItems(device);
        return items;
    }
}
