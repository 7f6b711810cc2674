/*
 * Builds the AutomationML device-item tree and ports for a switch-type device during export.
 * GetRackDeviceItems picks one of two paths. When the graph shows racks for the device, each rack
 * becomes a pseudo rack that wraps a rack item holding the modules plugged into its slots, and the
 * first rack also takes the unplugged modules and accessories. Otherwise a single pseudo rack
 * holds an item for every ordered article plus their accessories. AddPorts adds a network
 * interface's Ethernet and Profinet ports that don't share a position number with a slot, and
 * writes each created port's ID onto the matching connector's port.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class ScalanceExportConverter : ScalanceExportConverterBase
{
    /// <summary>
    /// Name given to every pseudo rack item, in both the multi-rack and the single-rack path.
    /// </summary>
    private const string DefaultRackName = "SCALANCE rack";
    private const string DefaultInterfaceName = "Scalance_interface_1";

    public ScalanceExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    /// <summary>
    /// Outer wrapper with rack number 0. Its type identifier comes first from the switch article's
    /// AML rack type, and ChangeRackTypeIdentifier is tried only if that left it empty.
    /// </summary>
    private IDeviceItem CreatePseudoRackDeviceItem(Device device)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(DefaultRackName);
        AutomationMlAttributesHelper.AddRackPropertyValues(0, deviceItem);
        SetRackTypeIdentifier(deviceItem, device);

        // if attribute was not set (because it is empty) set it from product service rack-type
        if (string.IsNullOrEmpty(deviceItem.TypeIdentifier))
            ChangeRackTypeIdentifier(device, deviceItem);

        return deviceItem;
    }

    /// <summary>
    /// Built-in item at position 1. GetRackDeviceItems fills it with the same module list it gives
    /// the rack item.
    /// </summary>
    private IDeviceItem CreatePseudoInterfaceDeviceItem()
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(DefaultInterfaceName);
        deviceItem.BuiltIn = true;
        deviceItem.PositionNumber = 1;
        return deviceItem;
    }

    private IDeviceItem CreateRackDeviceItem(Device device, Rack rack, int rackNumber)
    {
        // The first ordered article, possibly none, goes to CreateModuleItem. A non-null result is
        // returned as the rack item unchanged, so rack and rackNumber only matter on the fallback
        // path.
        var module = device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).FirstOrDefault();
        var rackItem = CreateModuleItem(device, module);
        if (rackItem != null)
        {
            return rackItem;
        }

        var deviceItem = AutomationMlFactory.CreateDeviceItem(rack.Name);
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, rack.Mlfb, rackNumber, deviceItem);

        // The order-number lookup may leave the identifier empty, so the switch article's rack
        // type is tried next.
        if (string.IsNullOrEmpty(deviceItem.TypeIdentifier))
            SetRackTypeIdentifier(deviceItem, device);

        // The final name is the device's, not the rack.Name used at creation.
        deviceItem.Name = device.Name;
        return deviceItem;
    }

    /// <summary>
    /// Pseudo rack for devices without racks. The type identifier is taken from the switch
    /// article's AmlRackTypeIdentifier, or else from the same property looked up by device type id.
    /// Without a switch article the item is returned with no identifier set.
    /// </summary>
    private IDeviceItem CreateSingleArticlePseudoRackDeviceItem(Device device)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(DefaultRackName);
        AutomationMlAttributesHelper.AddRackPropertyValues(0, deviceItem);

        Article article = GetSwitchArticle(device);
        if (null == article)
        {
            return deviceItem;
        }

        var typeProperty = ProductService.GetArticlePropertyValue(article.Mlfb, "AmlRackTypeIdentifier");
        if (typeProperty.IsNull)
        {
            typeProperty = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "AmlRackTypeIdentifier");
        }
        // If both lookups are null, whatever AsString yields is still assigned.
        // GetSingleArticleRackWithModules then calls SetRackTypeIdentifier when the result is
        // empty.
        deviceItem.TypeIdentifier = typeProperty.AsString();
        return deviceItem;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        // Devices without racks in the graph return a sequence of exactly one pseudo rack.
        if (!TstStructureHelper.HasDeviceRacks(SolutionGraph, device))
        {
            return GetSingleArticleRackDeviceItems(device);
        }

        IList<Rack> racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph, false).ToList();

        var deviceItems = new List<IDeviceItem>();

        // One pseudo rack is emitted per rack, in graph order. For example, two racks give two
        // items with rack numbers 0 and 1.
        for (int referenceIndex = racks.Count, deviceItemCounter = 0;
             deviceItemCounter < referenceIndex;
             deviceItemCounter++)
        {
            IDeviceItem pseudoDeviceItem = CreatePseudoRackDeviceItem(device);

            IDeviceItem pseudoInterface = CreatePseudoInterfaceDeviceItem();

            var rackItem = CreateRackDeviceItem(device, racks[deviceItemCounter], deviceItemCounter);

            // Modules are created without connection receivers.
            var moduleItemsInRackItem = CreateRackModuleItems(device, racks[deviceItemCounter], false).ToList();

            pseudoInterface.ReplaceElements(moduleItemsInRackItem);
            rackItem.AddElements(moduleItemsInRackItem);

            // Modules on racks can have connected accessories,
            // which are added once, below the first rack.
            if (deviceItemCounter == 0)
                rackItem.AddElements(AddAccessoriesAndUnpluggedModules(device));

            // Each pseudo rack ends up with the rack item as its only child.
            pseudoDeviceItem.ReplaceElements(new[] { rackItem });
            deviceItems.Add(pseudoDeviceItem);
        }

        return deviceItems;
    }

    protected override void AddPorts(ICollection<IModelBase> communicationInterfaceElements,
        NetworkInterface networkInterface)
    {
        // No ports are added when the interface has no article.
        Article article = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface);
 
        if(null == article)
        {
            return;
        }

        IList<IConnector> connectors =
            SolutionGraph.GetChildren<Identifiable>(networkInterface, false)
                         .OfType<IConnector>()
                         .ToList();

        // Only ports whose interface network type is exactly "Ethernet" or "Profinet" are kept;
        // the comparison is case-sensitive.
        IEnumerable<Port> filteredPorts =
            NetworkHelper.GetPorts(SolutionGraph, networkInterface)
                          .Where(p =>
                          {
                              var networkType = p.NetworkInterface.NetworkType;
                              return networkType == "Ethernet" || networkType == "Profinet";
                          });

        IList<Slot> slots = article.GetSlotsOutgoing(SolutionGraph).ToList();

        // do not add ports for slots
        foreach (Port filteredPort in filteredPorts)
        {
            // Ports and slots are compared by their first run of digits, so port "P5" is skipped
            // when a slot "5" exists. Names without digits parse to -1, so a digitless port is
            // skipped whenever any slot name also has no digits.
            if (slots.Any(slot => ParsePositionNumber(slot.Name) == ParsePositionNumber(filteredPort.Name)))
                continue;

            var port = AutomationMlFactory.CreatePort(filteredPort);

            // On devices of type ScalanceXB000, purely numeric port names get prefixes: name "3"
            // becomes "Port_3", and the label gains a leading "P".
            if (SolutionGraph.GetDevice(article).DeviceTypeId == "ScalanceXB000"
                && int.TryParse( port.Name, out int x))
            {
                port.Name = "Port_" + port.Name;
                port.Label = "P" + port.Label;
            }

            communicationInterfaceElements.Add(port);

            // Each connector is mapped through GetPort, and the first result whose Id matches the
            // graph port receives the created port's ID. A port with no such connector is still
            // added, just without the link.
            Port defaultPort = connectors
                              .Select(GetPort)
                              .FirstOrDefault(port => port != null && filteredPort.Id == port.Id);

            if (defaultPort == null)
                continue;

            AutomationMlStructureHelper.SetAutomationMlPortIdProperty(defaultPort, port.ID);
        }
    }

    /// <summary>
    /// Wraps the single pseudo rack in a list so both paths of GetRackDeviceItems return a
    /// sequence.
    /// </summary>
    private IEnumerable<IDeviceItem> GetSingleArticleRackDeviceItems(Device device)
    {
        var deviceItems = new List<IDeviceItem>(); 
        
        IDeviceItem rackItem = GetSingleArticleRackWithModules(device);

        deviceItems.Add(rackItem);

        return deviceItems;
    }

    private IDeviceItem GetSingleArticleRackWithModules(Device device)
    {
        IDeviceItem deviceItem = CreateSingleArticlePseudoRackDeviceItem(device);

        // if attribute was not set (because it is empty) set it from product service rack-type
        if (string.IsNullOrEmpty(deviceItem.TypeIdentifier))
            SetRackTypeIdentifier(deviceItem, device);

        IEnumerable<IDeviceItem> moduleItems = device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false)
                                                     .Select(module => CreateModuleItem(device, module));
        deviceItem.ReplaceElements(moduleItems);

        // Accessories are attached to the pseudo rack itself, once for each article that
        // SolutionGraph.GetArticles returns for the device.
        foreach (Article article in SolutionGraph.GetArticles(device))
        {
            AddAccessories(device, article, deviceItem);
        }

        return deviceItem;
    }

    /// <summary>
    /// Leaves the identifier unchanged when there is no switch article or the lookup gives null or
    /// empty, so it can serve as a fallback without erasing a value already set.
    /// </summary>
    private void SetRackTypeIdentifier(IDeviceItem rackItem, Device device)
    {
        Article article = GetSwitchArticle(device);

        if (article == null)
            return;

        var amlRackTypeIdentifier =
            AutomationMlStructureHelper.GetAmlRackTypeIdentifier(
                article.Mlfb,
                ProductService);

        if (string.IsNullOrEmpty(amlRackTypeIdentifier))
            return;

        rackItem.TypeIdentifier = amlRackTypeIdentifier;
    }

    private IEnumerable<IDeviceItem> AddAccessoriesAndUnpluggedModules(Device device)
    {
        IEnumerable<Module> modules =
            device.GetArticlesUnplugged<Module>(SolutionGraph);
        
        IEnumerable<Accessory> accessories =
            device.GetArticlesUnplugged<Accessory>(SolutionGraph);

        var deviceItems = modules.Select(module => CreateModuleItem(device, module));

        // Accessories come first, then unplugged modules. The sequence is deferred, so the items
        // are created when the caller enumerates it.
        return accessories.Select(accessory => CreateModuleItem(device, accessory))
                          .Concat(deviceItems);
    }
}
