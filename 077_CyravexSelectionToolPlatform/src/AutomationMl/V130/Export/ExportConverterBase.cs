using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Common.Export;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export;

internal abstract class ExportConverterBase : IExportConverter
{
    protected AutomationMlFactory AutomationMlFactory { get; } = new();

    private const int AccessoryStartPositionNumber = 1;

    protected virtual bool StoreChannelsInContainerObject => false;

    protected ExportConverterBase(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
    {
        State = state;
        SolutionGraph = solutionGraph;
        ProductService = productService;
        EquipmentIdentifierService = equipmentIdentifierService;
    }

    public IEquipmentIdentifierService EquipmentIdentifierService { get; }

    protected IProductService ProductService { get; }
    protected ISolutionGraph SolutionGraph { get; }
    protected ExportState State { get; }

    /// <summary>
    /// Adds an interface to a device item which represents the new active backbone bus.
    /// </summary>
    /// <param name="device">Device which contains the modules/racks.</param>
    /// <param name="deviceItems">List in which the new backplane bus device item will be added.</param>
    protected void AddActiveBackplaneBus(Device device, List<IDeviceItem> deviceItems)
    {
        if (!ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device))
        {
            return;
        }

        var mlfb = ActiveBackplaneBusHelper.GetRackMlfb(device);
        // Every accessory in the whole solution graph whose MLFB matches the rack MLFB becomes an
        // item, so several matches produce several bus items, each at position 0.
        foreach (var accessory in SolutionGraph.GetIdentifiables().Where(f => f is Article article && article.Mlfb == mlfb).OfType<Accessory>())
        {
            var accessoryItem = AutomationMlFactory.CreateDeviceItem("ActiveBackplaneBus");
            AutomationMlAttributesHelper.AddAccessoryPropertyValues(ProductService, accessoryItem, accessory, 0);
            deviceItems.Add(accessoryItem);
        }
    }

    /// <summary>
    /// Adds accessory(/-ies)  to an  article.
    /// </summary>
    /// <param name="device">Device which contains the article.</param>
    /// <param name="article">Article to which the accessory(/-ies) should be added.</param>
    /// <param name="moduleItem">Module item which will be extended by the accessory device item.</param>
    protected void AddAccessories(Device device, Article article, IDeviceItem moduleItem)
    {
        // Creates the list with all accessories (if flag set)
        if (!State.ExportAccessories)
        {
            return;
        }
        moduleItem.AddElements(GetAccessories(device, article));
    }

    /// <summary>
    ///  Sets the input and output channels of a module and adds them to the module item.
    /// </summary>
    /// <param name="moduleItem">Module item to extend by interface.</param>
    /// <param name="module">Module with the addresses.</param>
    protected void AddChannels(IDeviceItem moduleItem, Module module)
    {
        var channels = new List<IChannel>();

        // Digital addresses take precedence. A module that has both digital and analog addresses
        // exports only digital channels.
        if (AutomationMlStructureHelper.HasModuleDigitalAddresses(ProductService, module))
        {
            var nChannels = AutomationMlStructureHelper.GetDigitalInputChannelCount(ProductService, module);
            // Channel indices restart at 0 for each direction, so DI_0 and DO_0 can exist
            // together. A count of zero creates no channels for that direction.
            for (var i = 0; i < nChannels; i++)
            {
                var name = $"Channel_DI_{i}";
                var interfaceItem = AutomationMlFactory.CreateChannel(name, i, true, true);
                channels.Add(interfaceItem);
            }
            nChannels = AutomationMlStructureHelper.GetDigitalOutputChannelCount(ProductService, module);
            for (var i = 0; i < nChannels; i++)
            {
                var name = $"Channel_DO_{i}";
                var interfaceItem = AutomationMlFactory.CreateChannel(name, i, false, true);
                channels.Add(interfaceItem);
            }
        }
        else if (AutomationMlStructureHelper.HasModuleAnalogAddresses(ProductService, module))
        {
            var nChannels = AutomationMlStructureHelper.GetAnalogInputChannelCount(ProductService, module);
            for (var i = 0; i < nChannels; i++)
            {
                var name = $"Channel_AI_{i}";
                var interfaceItem = AutomationMlFactory.CreateChannel(name, i, true, false);
                channels.Add(interfaceItem);
            }
            nChannels = AutomationMlStructureHelper.GetAnalogOutputChannelCount(ProductService, module);
            for (var i = 0; i < nChannels; i++)
            {
                var name = $"Channel_AO_{i}";
                var interfaceItem = AutomationMlFactory.CreateChannel(name, i, false, false);
                channels.Add(interfaceItem);
            }
        }

        // When there are no channels, nothing is added, including no container item.
        if (channels.Any())
        {
            // In container mode the channels go into a built-in child item named like the module,
            // at position 1, instead of being placed directly on the module.
            if (StoreChannelsInContainerObject)
            {
                var deviceItem = AutomationMlFactory.CreateDeviceItem(moduleItem.Name);
                deviceItem.BuiltIn = true;
                deviceItem.PositionNumber = AccessoryStartPositionNumber;
                deviceItem.AddInterfaces(channels);
                moduleItem.AddElement(deviceItem);
                return;
            }
            moduleItem.AddInterfaces(channels);
        }
    }

    /// <summary>
    /// Adds the given, optional device item representing a cpu to the cpu.
    /// </summary>
    /// <param name="cpu">Optional representation of the cpu.</param>
    /// <param name="moduleItem">Device item which should be added to the cpu.</param>
    protected void AddElementToCpu(IDeviceItem? cpu, IDeviceItem moduleItem)
    {
        if (cpu is null)
        {
            return;
        }
        cpu.AddElement(moduleItem);
    }

    /// <summary>
    /// Adds the ports and network nodes of a module (specified by its analysis data) to the given communication interface element.
    /// </summary>
    /// <param name="device">Device which contains the modules.</param>
    /// <param name="moduleItem">Device item which should be extended by the interfaces.</param>
    /// <param name="module">Article which contains the interfaces to export.</param>
    /// <param name="overwriteIdentifiableForId">Alternative identifiable to create the id from.</param>
    protected virtual void AddModuleIoSystem(Device device, IDeviceItem moduleItem, Article module, Identifiable? overwriteIdentifiableForId = null)
    {
        foreach (var networkInterface in GetNetworkInterfaces(module).ToList())
        {
            var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface, overwriteIdentifiableForId);

            AutomationMlAttributesHelper.AddCommunicationPropertyValues(communicationInterface, networkInterface, module);
            AdjustCommunicationInterface(communicationInterface, networkInterface);
            // The existing elements are copied into a list so new ones can be appended.
            // AddElements then adds only the appended elements onto the interface.
            var interfaceElements = communicationInterface.Elements.ToList();
            var existingElementCount = interfaceElements.Count;
            AddPorts(interfaceElements, networkInterface);

            // The same value is computed again for every interface because it depends only on the
            // device.
            var isIoController = IoControllerHelper.IsIoController(SolutionGraph, ProductService, device);
            var isNetworkInterfaceMaster = IsNetworkInterfaceMaster(networkInterface);
            var isNetworkInterfaceConnected = IsNetworkInterfaceConnected(networkInterface);

            //If the current device is not an IO controller and the network interface is not a master, then create single EndPoint
            if (!isIoController && !isNetworkInterfaceMaster)
            {
                CreateCommunicationInterfaceLogicalEndpoint(communicationInterface);
            }

            //Communication interface must always add a structure node representing the network address.
            AddNode(moduleItem, interfaceElements, networkInterface);

            // This code adds the pn io-system for all modules (so also for control modules) if they are connected.
            if (isIoController && isNetworkInterfaceConnected)
            {
                AddProfinetIoSystem(interfaceElements, networkInterface);
            }
            // If the module is not an IO controller but a dp device (master):
            if (isNetworkInterfaceMaster && networkInterface.NetworkType == "Profibus" && isNetworkInterfaceConnected)
            {
                AddProfibusIoSystem(interfaceElements, networkInterface);
            }

            // The ports, node and systems are collected on a copied list and attached here. This
            // must come before the interface is added to the module item.
            communicationInterface.AddElements(interfaceElements.Skip(existingElementCount));
            moduleItem.AddElement(communicationInterface);
        }
    }

    protected virtual void AdjustCommunicationInterface(ICommunicationInterface amlInterface, NetworkInterface tstInterface)
    {
    }

    /// <summary>
    /// Adds a node with the name and address of the network interface to the interfaceElements.
    /// </summary>
    /// <param name="interfaceElements">Interface elements to add the node to.</param>
    /// <param name="networkInterface">Network interface to get the node data from.</param>
    protected void AddNode(IDeviceItem deviceItem, ICollection<IModelBase> interfaceElements, NetworkInterface networkInterface)
    {
        var address = networkInterface.Address;
        if (networkInterface.NetworkType == "AsInterface")
        {
            // For AS-Interface the configured address is replaced. A master keeps its own address,
            // a slave gets an address derived from its type article, and the result is null if no
            // article MLFB can be found on the item.
            address = GetAsiNetworkAddress(deviceItem, networkInterface);
        }
        var node = AutomationMlFactory.CreateNode(networkInterface.Name, networkInterface.NetworkType, address, networkInterface.SubnetMask);
        // The node id is stored on the network interface as a property, so later steps can link to
        // this node by reading "AutomationMlNodeId" back from the interface.
        networkInterface.SetProperty("AutomationMlNodeId", node.ID);
        interfaceElements.Add(node);
    }

    /// <summary>
    /// Adds the communication ports of the given network interface to the given collection of communication interface elements.
    /// </summary>
    /// <param name="communicationInterfaceElements">Communication interface elements, that should be added to.</param>
    /// <param name="networkInterface">Network interface to get the communication ports from.</param>
    protected virtual void AddPorts(ICollection<IModelBase> communicationInterfaceElements, NetworkInterface networkInterface)
    {
        // An interface that no article can be found for produces no ports at all.
        if (NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface) == null)
        {
            return;
        }

        var connectors = SolutionGraph.GetChildren<Identifiable>(networkInterface).OfType<IConnector>().ToList();
        // Only Ethernet and Profinet ports are exported. Profibus and AS-Interface interfaces get
        // a node but no port elements.
        var ports = NetworkHelper.GetPorts(SolutionGraph, networkInterface).Where(p => p.NetworkInterface.NetworkType is "Ethernet" or "Profinet").ToList();
        foreach (var filteredPort in ports)
        {
            var port = AutomationMlFactory.CreatePort(filteredPort);
            communicationInterfaceElements.Add(port);

            // Each connector is resolved to its associated Port, and only a connector whose port
            // id matches this port is tagged.
            var selectedConnector = connectors.Select(GetPort).FirstOrDefault(p => p is not null && filteredPort.Id == p.Id);

            if (selectedConnector is not null)
            {
                // The connector gets the id of the AutomationML port, so connections can later be
                // resolved to the exported port elements.
                AutomationMlStructureHelper.SetAutomationMlPortIdProperty(selectedConnector, port.ID);
            }
        }
    }

    /// <summary>
    /// Adds an IO system element to the given interface collection. This system will be a DP Master System.
    /// </summary>
    /// <param name="interfaceElements">Collection to add the system to.</param>
    /// <param name="networkInterface">Network interface to store the system id in.</param>
    protected void AddProfibusIoSystem(ICollection<IModelBase> interfaceElements, NetworkInterface networkInterface)
    {
        var dpMasterSystem = AutomationMlFactory.CreateIoSystem("DP-Mastersystem");
        SetProfibusNumber(dpMasterSystem);
        interfaceElements.Add(dpMasterSystem);
        // The IO system id is stored on the network interface under "AutomationMlIoSystemId", so
        // slaves that are connected to this master can reference the system.
        networkInterface.SetProperty("AutomationMlIoSystemId", dpMasterSystem.ID);
    }

    /// <summary>
    /// Adds an IO system element to the given interface collection. This system will be a PN IO-System.
    /// </summary>
    /// <param name="interfaceElements">Collection to add the system to.</param>
    /// <param name="networkInterface">Network interface to store the system id in.</param>
    protected void AddProfinetIoSystem(ICollection<IModelBase> interfaceElements, NetworkInterface networkInterface)
    {
        ArgumentNullException.ThrowIfNull(interfaceElements, nameof(interfaceElements));

        var pnMasterSystem = AutomationMlFactory.CreateIoSystem("PROFINET IO-System");
        SetProfinetNumber(pnMasterSystem);
        interfaceElements.Add(pnMasterSystem);
        // This uses the same property key as the Profibus system. An interface that gets both
        // kinds of system keeps only the id that was written last.
        networkInterface.SetProperty("AutomationMlIoSystemId", pnMasterSystem.ID);
    }

    /// <summary>
    /// Changes the type identifier of the given rack item to the rack type identifier of the device type, if one is available.
    /// </summary>
    /// <param name="device">Device object the rack is representing.</param>
    /// <param name="rackItem">Item representing the rack orientated of its type name.</param>
    protected void ChangeRackTypeIdentifier(Device device, IDeviceItem rackItem)
    {
        var deviceTypeId = device.DeviceTypeId;
        var valueWithUnit = ProductService.GetArticlePropertyValue(deviceTypeId, "AmlRackTypeIdentifier");

        if (valueWithUnit.IsNull)
        {
            return;
        }

        rackItem.TypeIdentifier = valueWithUnit.AsString(null, false);
    }

    protected void ChangeRackTypeIdentifier(Article article, IDeviceItem rackItem)
    {
        var valueWithUnit = ProductService.GetArticlePropertyValue(article.Mlfb, "AmlRackTypeIdentifier");

        if (valueWithUnit.IsNull)
        {
            return;
        }

        rackItem.TypeIdentifier = valueWithUnit.AsString(null, false);
    }

    /// <summary>
    /// Creates a (new) AutomationMlInterface from the network interface of the given (module) Article.
    /// If a network interface with the given networkType argument is not available, null is returned instead.
    /// </summary>
    /// <param name="module">Module Article with CommunicationPort interfaces.</param>
    /// <param name="dpPositionNumber">Position number of the superordinate DP_Master_System. Can be used to identify all DP-Slaves of a Master.</param>
    /// <param name="typeName">AutomationMl type name to specify the module for the .aml attribute structure.</param>
    /// <returns>Returns a new communication interface object or null.</returns>
    protected ICommunicationInterface? CreateCommunicationInterfaceItem(Module module, int dpPositionNumber, string typeName)
    {
        // Only the first network interface of the module is used, and it is taken without the type
        // or virtual filtering applied in GetNetworkInterfaces.
        var networkInterface = module.GetNetworkInterfaces(SolutionGraph).FirstOrDefault();
        if (networkInterface == null)
        {
            return null;
        }

        var amlNetworkInterface = AutomationMlFactory.CreateCommunicationInterface(networkInterface);
        if (amlNetworkInterface == null)
        {
            return null;
        }
        // The properties are set before the ports and node are created, because the type name
        // takes part in building unique ids.
        SetMissingProperties(amlNetworkInterface, module, dpPositionNumber, typeName);
        var interfaceElements = amlNetworkInterface.Elements.ToList();
        AddPorts(interfaceElements, networkInterface);

        var isNetworkInterfaceMaster = IsNetworkInterfaceMaster(networkInterface);
        var isNetworkInterfaceConnected = IsNetworkInterfaceConnected(networkInterface);

        // Communication interface must always add a structure node representing the network address.
        AddNode(amlNetworkInterface, interfaceElements, networkInterface);

        // If the module is not an IO controller but a dp device (master):
        if ((isNetworkInterfaceMaster && networkInterface.NetworkType == "Profibus") && isNetworkInterfaceConnected)
        {
            AddProfibusIoSystem(interfaceElements, networkInterface);
        }

        // ReplaceElements is used here, not AddElements as in AddModuleIoSystem, so the copied
        // elements are not added a second time.
        amlNetworkInterface.ReplaceElements(interfaceElements);

        return amlNetworkInterface;
    }

    /// <summary>
    /// Creates a new logical endpoint and replaces the existing logical endpoints of the conmmunicationInterface.
    /// Currently this method only  creates logical endpoints of the type Interface.
    /// This could be extended to create other types of endpoints in the future. For this, a new parameter is needed to specify the type of the endpoint.
    /// </summary>
    /// <param name="communicationInterface">The communication interface where the logical endpoint will be added.</param>
    protected void CreateCommunicationInterfaceLogicalEndpoint(ICommunicationInterface communicationInterface)
    {
        var internalLinkTypes = AutomationMlFactory.CreateInternalLinkTypes();
        var logicalEndpoint = AutomationMlFactory.CreateLogicalEndpoint(internalLinkTypes.Interface);
        communicationInterface.ReplaceLogicalEndpoint(logicalEndpoint);
    }

    /// <summary>
    ///  Creates the device item for a module.
    /// </summary>
    /// <param name="device">Device which contains the module.</param>
    /// <param name="article">Article to create the device item from.</param>
    /// <returns>The device item for the given article.</returns>
    protected virtual IDeviceItem CreateModuleItem(Device device, Article article)
    {
        // Create device item (ECO specific: and fill it with content)
        var moduleItem = AutomationMlFactory.CreateDeviceItem(article.Name);
        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, moduleItem, EquipmentIdentifierService, article);

        // If its head module, add attributes
        if (AutomationMlStructureHelper.IsHeadModule(ProductService, article))
        {
            AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, moduleItem, article);
        }
        // The IO system is built before the channels, so communication interfaces come before any
        // channel container among the module's elements.
        AddModuleIoSystem(device, moduleItem, article);
        if (article is Module module)
        {
            AddChannels(moduleItem, module);
        }
        return moduleItem;
    }

    /// <summary>
    ///  Creates the module items of a rack.
    /// </summary>
    /// <param name="device">Device which contains the module.</param>
    /// <param name="rack">Rack Device whose modules are to be converted.</param>
    /// <param name="withConnectionReceiver">True if device has a visualization, false to convert to an xml file with no visualization.</param>
    /// <returns>A list of device items specific to the rack.</returns>
    protected virtual IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
    {
        if (rack == null)
        {
            return [];
        }

        // Hidden slots and empty slots are skipped, so no items are produced for them.
        var modules = rack.GetSlots(SolutionGraph).Where(s => s.Visible);
        var deviceItems = new List<IDeviceItem>();

        // The active backplane bus items are added first, ahead of all slot modules.
        AddActiveBackplaneBus(device, deviceItems);

        foreach (var module in modules)
        {
            var pluggedModule = module.PluggedModule(SolutionGraph);
            if (null == pluggedModule)
            {
                continue;
            }

            var moduleItem = CreateModuleItem(device, pluggedModule);

            AddAccessories(device, pluggedModule, moduleItem);
            deviceItems.Add(moduleItem);
        }

        return deviceItems;
    }

    /// <summary>
    /// Export only industrial related accessories. 
    /// </summary>
    /// <param name="accessories">The accessories that are plugged on the device.</param>
    /// <returns>Returns only accessories that are related with model. </returns>
    protected virtual IEnumerable<Article> FilterAccessories(IEnumerable<Article> accessories)
    {
        return accessories;
    }

    /// <summary>
    /// Gets accessories of current device.
    /// </summary>
    /// <param name="device">Current device.</param>
    /// <param name="article">Base article for plugged accessories.</param>
    /// <returns>List of device items for accessories.</returns>
    protected virtual IEnumerable<IDeviceItem> GetAccessories(Device device, Article article)
    {
        var accessories = article.GetAccessories(SolutionGraph);

        var accessoriesAfterFilter = FilterAccessories(accessories);

        var accessoriesItems = new List<IDeviceItem>();
        // Positions are assigned after filtering. For example, three accessories left after the
        // filter get positions 1, 2 and 3 in enumeration order.
        var currentPosition = AccessoryStartPositionNumber; // AutomationML exports the accessories starting at position 1
        foreach (var accessory in accessoriesAfterFilter)
        {
            accessoriesItems.Add(GetAccessoryDeviceItem(accessory, currentPosition));
            currentPosition++;
        }

        return accessoriesItems;
    }

    /// <summary>
    /// Gets accessory device item for particular accessory.
    /// </summary>
    /// <param name="accessory">List of accessories.</param>
    /// <param name="position">Position in article.</param>
    /// <returns>`DeviceItem` for a given accessory.</returns>
    private IDeviceItem GetAccessoryDeviceItem(Article accessory, int position)
    {
        var item = AutomationMlFactory.CreateDeviceItem(accessory.Name);
        AutomationMlAttributesHelper.AddAccessoryPropertyValues(ProductService, item, accessory, position);
        return item;
    }

    /// <summary>
    /// Gets the complete network address for an asi-slave.
    /// The last part of the address is fetched from the type article.
    /// </summary>
    /// <param name="deviceItem">The item representing the article.</param>
    /// <param name="networkInterface">Current network interface.</param>
    /// <returns>The complete address for the asi-slave.</returns>
    private string? GetAsiNetworkAddress(IDeviceItem deviceItem, NetworkInterface networkInterface)
    {
        var currentAddress = networkInterface.Address;
        var mlfb = TstStructureHelper.GetArticleMlfb(deviceItem);

        // With no MLFB the address is null, so the node is created without an address.
        if (string.IsNullOrEmpty(mlfb))
        {
            return null;
        }

        if (ProductService.IsMemberOfArticleGroup(mlfb, "AsiMaster"))
        {
            return currentAddress;
        }

        return AutomationMlStructureHelper.GetAsiSlaveNetworkAddress(mlfb, currentAddress);
    }

    /// <summary>
    /// Takes the specified Article, filters the network interfaces following given rules and returns them.
    /// </summary>
    /// <param name="article">Article with network interfaces.</param>
    /// <returns>Network interfaces of the given article following the given rules.</returns>
    protected IEnumerable<NetworkInterface> GetNetworkInterfaces(Identifiable article)
    {
        // The list is materialized after the type filter, so the overridable per-article filter
        // runs lazily on that fixed list. Network types other than these four are never exported.
        return SolutionGraph.GetChildren<NetworkInterface>(article)
                .Where(ni =>
                    ni.NetworkType == "Profinet"
                    || ni.NetworkType == "Ethernet"
                    || ni.NetworkType == "Profibus"
                    || ni.NetworkType == "AsInterface")
                .ToList()
                    .Where(
                        f => ModuleNetworkInterfaceFilter(f, article)
                     );
    }

    /// <summary>
    /// Returns port connected to specific connector.
    /// </summary>
    /// <param name="connector">ILogicalConnector for which we are trying to find correlated port.</param>
    /// <returns>Connection with source and target.</returns>
    protected Port? GetPort(IConnector connector)
    {
        return SolutionGraph.GetIdentifiableAssociations().Where(assoc => assoc.Target.Id == connector.Id).OfType<Port>().FirstOrDefault();
    }

    /// <summary>
    /// Gets rack device items from given `Device`.
    /// </summary>
    /// <param name="device">Input `Device` object.</param>
    /// <returns>List of `DeviceItem` which are actually racks. </returns>
    protected virtual IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
        var rackItems = new List<IDeviceItem>();

        var nRacks = racks.Count;
        for (var i = 0; i < nRacks; i++)
        {
            // The rack number is the zero-based index in the order returned by
            // GetArticlesAllWithOrderOnly.
            var deviceItem = GetRackWithModules(device, racks[i], i);
            rackItems.Add(deviceItem);
        }

        return rackItems;
    }

    /// <summary>
    ///  Creates the device item for a rack.
    /// </summary>
    /// <param name="device">Device which contains the rack.</param>
    /// <param name="rack">Rack to create the device item from.</param>
    /// <param name="rackNumber">Number of the rack for the aml.</param>
    /// <returns>The device item representing a rack.</returns>
    protected virtual IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(rack.Name);

        // When the active backplane bus is active, the bus's rack MLFB replaces the rack's own
        // MLFB. If that MLFB is empty, the code falls back to rack.Mlfb.
        var mlfb = ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device) ? ActiveBackplaneBusHelper.GetRackMlfb(device) : rack.Mlfb;
        if (string.IsNullOrEmpty(mlfb))
        {
            //VMRAC and UR20-16 must not have MLFB. Because of this check, it uses rack.Mlfb.
            mlfb = rack.Mlfb;
        }
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, EquipmentIdentifierService, mlfb, rackNumber, deviceItem, rack);
        // This runs after AddRackPropertyValues so the device-type identifier, when the type
        // defines one, overrides the type identifier set from the attributes.
        ChangeRackTypeIdentifier(device, deviceItem);

        var moduleItems = CreateRackModuleItems(device, rack, false);
        // ReplaceElements drops whatever the rack item contained before and keeps only the bus and
        // module items.
        deviceItem.ReplaceElements(moduleItems);

        return deviceItem;
    }

    /// <summary>
    /// Checks, if the given NetworkInterface is channeled with either a Ethernet or profinet connection.
    /// </summary>
    /// <param name="networkInterface">Network interface which will be checked for a connection.</param>
    /// <returns>True, if network interface is connected with a other network interface.</returns>
    protected bool IsNetworkInterfaceConnected(NetworkInterface networkInterface)
    {
        // Ethernet and AS-Interface connections are matched by their NetworkInterface, while
        // Profinet and Profibus connections are matched by their Source or Target ids.
        var isEthernetConnected = TstStructureHelper.GetEthernetConnections(SolutionGraph).Any(conn => conn.NetworkInterface.Id == networkInterface.Id);
        // Profinet connections count when the interface is either the source or the target, but
        // Profibus connections only count when it is the source, so a Profibus interface that is
        // only a target is not treated as connected by that check.
        var isProfinetConnected = TstStructureHelper.GetProfinetConnections(SolutionGraph).Any(conn => conn.Source.Id == networkInterface.Id || conn.Target.Id == networkInterface.Id);
        var hasProfibusConnection = TstStructureHelper.GetProfibusConnections(SolutionGraph).Any(conn => conn.Source.Id == networkInterface.Id);
        var hasAsiConnection = TstStructureHelper.GetAsiConnections(SolutionGraph).Any(conn => conn.NetworkInterface.Id == networkInterface.Id);
        return isEthernetConnected || isProfinetConnected || hasProfibusConnection || hasAsiConnection;
    }

    /// <summary>
    /// Checks if the mode of the networkInterface is set to master.
    /// </summary>
    /// <param name="networkInterface">Network interface which will be checked.</param>
    /// <returns>True, if the network interface is the master, otherwise false.</returns>
    protected static bool IsNetworkInterfaceMaster(NetworkInterface networkInterface)
    {
        return networkInterface.RunningMode == "Master";
    }

    protected virtual bool ModuleNetworkInterfaceFilter(NetworkInterface fi, Identifiable article)
    {
        // By default only virtual interfaces are excluded. Overrides can also filter based on the
        // owning article.
        return !fi.IsVirtual;
    }

    /// <summary>
    /// Sets the missing properties of the module AutomationMl object.
    /// </summary>
    /// <param name="communicationInterface">Communication interface of the module.</param>
    /// <param name="module">Module for the interface object.</param>
    /// <param name="dpPositionNumber">Position number of the superordinate DP_Master_System. Can be used to identify all DP-Slaves of a Master.</param>
    /// <param name="typeName">AutomationMl type name to specify the module for the .aml attribute structure.</param>
    private static void SetMissingProperties(ICommunicationInterface communicationInterface, Module module, int dpPositionNumber, string typeName)
    {
        communicationInterface.TypeName = typeName; // Type name required for unique Id construction of the AutomationMl '.aml' structure
        // The type identifier is the order number derived from the module MLFB, with the prefix
        // "OrderNumber:".
        communicationInterface.TypeIdentifier = "OrderNumber:" + AutomationMlStructureHelper.GetOrderNumber(module.Mlfb);
        communicationInterface.Label = null; // Has to be removed, as the element is being copied from the module element and the module element contains the 'Slot#' label pattern.
        communicationInterface.PositionNumber = dpPositionNumber;
        communicationInterface.BuiltIn = false;
    }

    /// <summary>
    /// Sets the number of a profibus system, according to its creation order.
    /// </summary>
    /// <param name="masterSystem">A profibus master system.</param>
    private void SetProfibusNumber(IIoSystem masterSystem)
    {
        SetSystemNumber(masterSystem, State.ProfibusSystemCounter);
    }

    /// <summary>
    /// Sets the number of an profinet system, according to its creation order.
    /// </summary>
    /// <param name="pnMasterSystem">An profinet master system.</param>
    private void SetProfinetNumber(IIoSystem pnMasterSystem)
    {
        SetSystemNumber(pnMasterSystem, State.ProfinetSystemCounter);
    }

    private void SetSystemNumber(IIoSystem masterSystem, SystemCounter counter)
    {
        // The number is read before the counter is incremented, so the first system gets the
        // counter's starting value and the next one gets the following value. The counter lives in
        // the shared ExportState, so numbering continues across every converter that uses the same
        // state.
        masterSystem.Number = counter.Get();
        counter.Increment();
    }

    /// <summary>
    /// Creates the device (with name, id and some attributes) of the given device.
    /// </summary>
    /// <param name="device">Device which should be converted.</param>
    /// <returns>The new created AutomationMl device.</returns>
	/// <exception cref="AutomationMlException">Thrown when the given device is not set.</exception>
    public virtual IDevice CreateDevice(Device device)
    {
        // The nullable-annotated parameter can still receive null at runtime. Null is reported as
        // an AutomationMlException and not as an ArgumentNullException.
        if (null == device)
        {
            throw new AutomationMlException("Device is not set.");
        }
        var amlDevice = AutomationMlFactory.CreateDevice(device);
        AutomationMlAttributesHelper.AddDevicePropertyValues(amlDevice, device.DeviceTypeId);
        return amlDevice;
    }

    /// <summary>
    /// Gets the device items of the given device.
    /// </summary>
    /// <param name="device">Device for which the device items should be returned.</param>
    /// <returns>Device items of the device.</returns>
    public virtual IEnumerable<IDeviceItem> GetDeviceItems(Device device)
    {
        return GetRackDeviceItems(device);
    }
}
