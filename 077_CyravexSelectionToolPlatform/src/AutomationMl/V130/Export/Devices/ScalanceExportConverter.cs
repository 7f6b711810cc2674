/*
 * Builds the AutomationML rack tree for switch-type devices. GetRackDeviceItems chooses between
 * two shapes. A device with racks gets one pseudo rack per ordered rack, each wrapping a single
 * rack-as-module item. A device without racks gets one pseudo rack that holds a module item for
 * every ordered article. Rack type identifiers are looked up from the device's switch article,
 * with fallbacks when that gives nothing. The AddPorts override exports only Ethernet and Profinet
 * ports whose position is not taken by an outgoing slot, and records each exported port ID on the
 * matching connected port.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;
internal class ScalanceExportConverter : ScalanceExportConverterBase
{
    private const string DefaultRackName = "SCALANCE rack";
    private const string DefaultInterfaceName = "Scalance_interface_1";
    public ScalanceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    /// <summary>
    /// The rack is numbered 0, and its type identifier is first taken from the switch article. If
    /// that leaves it empty, ChangeRackTypeIdentifier gets a second try.
    /// </summary>
    private IDeviceItem CreatePseudoRackDeviceItem(Device device)
    {
        IDeviceItem result = AutomationMlFactory.CreateDeviceItem(DefaultRackName);
        AutomationMlAttributesHelper.AddRackPropertyValues(0, result);

        SetRackTypeIdentifier(result, device);

        if (string.IsNullOrEmpty(result.TypeIdentifier))
        {
            ChangeRackTypeIdentifier(device, result);
        }

        return result;
    }

    /// <summary>
    /// A built-in item at position 1 whose elements are set by the caller.
    /// </summary>
    private IDeviceItem CreatePseudoInterfaceDeviceItem()
    {
        IDeviceItem result = AutomationMlFactory.CreateDeviceItem(DefaultInterfaceName);
        result.BuiltIn = true;
        result.PositionNumber = 1;
        return result;
    }

    /// <summary>
    /// When the device's first ordered article gives a non-null module item, that item is returned
    /// as the rack and the rack's own Mlfb is not consulted. Only on the other path is an item
    /// built from the rack's Mlfb and rackNumber and renamed to the device name.
    /// </summary>
    private IDeviceItem CreateRackDeviceItem(Device device, Rack rack, int rackNumber)
    {
        Article firstArticle = device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph).FirstOrDefault();
        IDeviceItem rackForArticle = CreateModuleItem(device, firstArticle);
        if (rackForArticle != null)
        {
            return rackForArticle;
        }
        IDeviceItem result = AutomationMlFactory.CreateDeviceItem(rack.Name);
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, rack.Mlfb, rackNumber, result);

        if (string.IsNullOrEmpty(result.TypeIdentifier))
        {
            SetRackTypeIdentifier(result, device);
        }
        result.Name = device.Name;
        return result;
    }

    /// <summary>
    /// Reads AmlRackTypeIdentifier directly, first by the switch article's Mlfb and then by the
    /// device type id. Without a switch article the item keeps the values set by
    /// AddRackPropertyValues.
    /// </summary>
    private IDeviceItem CreateSingleArticlePseudoRackDeviceItem(Device device)
    {
        IDeviceItem result = AutomationMlFactory.CreateDeviceItem(DefaultRackName);
        AutomationMlAttributesHelper.AddRackPropertyValues(0, result);

        Article switchArticle = GetSwitchArticle(device);
        if (null == switchArticle)
        {
            return result;
        }

        ValueWithUnit typeIdentifier = ProductService.GetArticlePropertyValue(switchArticle.Mlfb, "AmlRackTypeIdentifier");
        if (typeIdentifier.IsNull)
        {
            typeIdentifier = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "AmlRackTypeIdentifier");
        }
        result.TypeIdentifier = typeIdentifier.AsString(null);
        return result;
    }

    /// <summary>
    /// Adds ports to communication interface exported to AutomationML.
    /// </summary>
    /// <param name="communicationInterfaceElements">Collection of model base interface used to extend a communication interface.</param>
    /// <param name="networkInterface">Selected network interface.</param>
    protected override void AddPorts(ICollection<IModelBase> communicationInterfaceElements, NetworkInterface networkInterface)
    {
        // An interface with no article exports no ports.
        Article networkInterfaceArticle = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface);
        if (networkInterfaceArticle == null)
        {
            return;
        }

        List<IConnector> networkInterfaceChildren = SolutionGraph.GetChildren<Identifiable>(networkInterface).OfType<IConnector>().ToList();
        // Only ports whose own interface is Ethernet or Profinet are considered.
        IEnumerable<Port> networkInterfacePorts = NetworkHelper.GetPorts(SolutionGraph, networkInterface).Where(p => p.NetworkInterface.NetworkType == "Ethernet" || p.NetworkInterface.NetworkType == "Profinet");

        /* [Defect ID:AT-60620 | Description:Porter i AMl eksporten for switches]
         * Ports whose position is taken by an outgoing slot are not exported. */
        List<Slot> outSlots = networkInterfaceArticle.GetSlotsOutgoing(SolutionGraph).ToList();
        // A port is skipped when any outgoing slot parses to the same position number. For
        // example, slot "Slot 3" and port "P3" both give 3. Names without digits all give -1, so a
        // digitless port is skipped whenever a digitless outgoing slot exists.
        foreach (Port filteredPort in networkInterfacePorts)
        {
            if (!outSlots.Any(slot => ParsePositionNumber(slot.Name) == ParsePositionNumber(filteredPort.Name)))
            {
                ICommunicationPort port = AutomationMlFactory.CreatePort(filteredPort);
                // The device owning the interface article decides whether the numeric-name
                // renaming below applies.
                var switchDevice = SolutionGraph.GetDevice(networkInterfaceArticle);

                /* [Defect ID:AT-59031 | Description:Namen für Scalance-X-Ports]
                * The numeric value of port name must be prefixed with Port_.
                * The labels will only display the number. */
                if (switchDevice.DeviceTypeId == "ScalanceXB000" && int.TryParse(port.Name, out _))
                {
                    // A port named "3" becomes "Port_3" here, and its label gets a "P" prefix.
                    port.Name = "Port_" + port.Name;
                    port.Label = "P" + port.Label;
                }

                // The port is added before the connected-port lookup, so it is exported even when
                // nothing is wired to it.
                communicationInterfaceElements.Add(port);

                // find Port in the connected switchBaseGraphElement for this interface
                Port connectedPort = networkInterfaceChildren.Select(GetPort).FirstOrDefault(port => port != null && filteredPort.Id == port.Id);
                /* [Defect ID:AT-54846 | Description:SCALANCE AT -Umgang mit nicht verdrahteten
                * Schnittstellen]
                * Only set port's InterfaceRef when a connected port has been found and it's not null. */
                if (connectedPort != null)
                {
                    // The matched model port keeps the ID of the exported port, tying the two
                    // together.
                    AutomationMlStructureHelper.SetAutomationMlPortIdProperty(connectedPort, port.ID);
                }
            }
        }
    }


    /// <summary>
    /// Each ordered rack yields its own pseudo rack. That rack wraps one rack-as-module item
    /// holding the rack's modules; the first one also holds the device's accessories and unplugged modules.
    /// </summary>
    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        if (TstStructureHelper.HasDeviceRacks(SolutionGraph, device))
        {
            // Only ordered racks are used, and rackIndex doubles as the rack number passed to
            // CreateRackDeviceItem.
            List<Rack> racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
            var result = new List<IDeviceItem>();
            int racksCount = racks.Count;
            for (int rackIndex = 0; rackIndex < racksCount; rackIndex++)
            {
                // Each rack gets a freshly built pseudo rack, so the rack type identifier lookup
                // runs once per rack.
                IDeviceItem modulesRack = CreatePseudoRackDeviceItem(device);
                IDeviceItem pseudoRackDeviceItem = CreatePseudoInterfaceDeviceItem();
                IDeviceItem rackAsModuleDeviceItem = CreateRackDeviceItem(device, racks[rackIndex], rackIndex);
                IEnumerable<IDeviceItem> rackDeviceItems = CreateRackModuleItems(device, racks[rackIndex], false);
                pseudoRackDeviceItem.ReplaceElements(rackDeviceItems);
                // The rack's module items are placed under the rack-as-module item, which becomes
                // the pseudo rack's only element below.
                rackAsModuleDeviceItem.AddElements(rackDeviceItems);
                // Accessories and unplugged modules belong to the device, not the rack, so they
                // are added once, below the first rack item.
                if (rackIndex == 0)
                {
                    rackAsModuleDeviceItem.AddElements(AddAccessoriesAndUnpluggedModules(device));
                }
                modulesRack.ReplaceElements(rackAsModuleDeviceItem.Yield());
                result.Add(modulesRack);
            }
            return result;
        }
        // Devices without racks go through the single-article shape instead.
        return GetSingleArticleRackDeviceItems(device);
    }

    private IEnumerable<IDeviceItem> GetSingleArticleRackDeviceItems(Device device)
    {
        var result = new List<IDeviceItem>();

        // This path always returns exactly one pseudo rack, even when the device has no ordered
        // articles.
        IDeviceItem singleRack = GetSingleArticleRackWithModules(device);
        result.Add(singleRack);

        return result;
    }

    private IDeviceItem GetSingleArticleRackWithModules(Device device)
    {
        IDeviceItem modulesRack = CreateSingleArticlePseudoRackDeviceItem(device);

        // Falls back to the switch article's rack type identifier when the direct property lookups
        // left it empty.
        if (string.IsNullOrEmpty(modulesRack.TypeIdentifier))
        {
            SetRackTypeIdentifier(modulesRack, device);
        }

        // One module item per ordered article of any kind, built lazily when the elements are
        // enumerated.
        IEnumerable<IDeviceItem> modules = device
            .GetArticlesAllWithOrderOnly<Article>(SolutionGraph)
            .Select(module => CreateModuleItem(device, module));

        modulesRack.ReplaceElements(modules);

        return modulesRack;
    }

    /// <summary>
    /// Leaves the existing identifier untouched when there is no switch article or the helper
    /// returns null or empty, so earlier values survive.
    /// </summary>
    private void SetRackTypeIdentifier(IDeviceItem rackItem, Device device)
    {
        Article switchArticle = GetSwitchArticle(device);

        if (switchArticle is null)
        {
            return;
        }

        string rackTypeIdentifier = AutomationMlStructureHelper.GetAmlRackTypeIdentifier(switchArticle.Mlfb, ProductService);

        if (string.IsNullOrEmpty(rackTypeIdentifier))
        {
            return;
        }

        rackItem.TypeIdentifier = rackTypeIdentifier;
    }

    /// <summary>
    /// Accessories come first, followed by unplugged modules, and both sequences are built lazily.
    /// </summary>
    private IEnumerable<IDeviceItem> AddAccessoriesAndUnpluggedModules(Device device)
    {
        IEnumerable<Module> unpluggedModules = device.GetArticlesUnplugged<Module>(SolutionGraph);
        IEnumerable<Accessory> accessories = device.GetArticlesUnplugged<Accessory>(SolutionGraph);
        IEnumerable<IDeviceItem> items = unpluggedModules.Select(module => CreateModuleItem(device, module));
        return accessories.Select(accessory => CreateModuleItem(device, accessory)).Concat(items);
    }
}
