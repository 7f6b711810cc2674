/*
 * Turns a device's racks, slots and plugged modules into AutomationML device items, building on
 * the base export converter. GetRackDeviceItems walks the racks in order and folds each extension
 * rack's modules into the item of the rack before it. CreateRackModuleItems builds one item per
 * visible, occupied slot. It adds a built-in connection receiver to the first qualifying module,
 * attaches bus adapters as child items and sets each module's order-number type identifier. Bus
 * adapters are filtered out of the accessory list and passed by the network interface filter, so
 * AddBusAdapters is the only path that adds them as child items.
 */
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class Et200SpExportConverter : ExportConverterBase
{
    /// <summary>
    /// Base position number for bus adapter items; AddBusAdapters sets it, and CreateBusAdapter
    /// reads it, so CreateBusAdapter relies on AddBusAdapters having run first.
    /// </summary>
    private int _busAdapterPositionNumber;

    public Et200SpExportConverter(
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state
    ) : base(solutionGraph, productService, equipmentIdentifierService, state) { }

    protected override bool StoreChannelsInContainerObject => true;

    private void AddBusAdapters(Device device, IDeviceItem moduleItem, Module module)
    {
        // Bus adapters are numbered upward from 127: the first gets 127, the second 128, and so
        // on.
        _busAdapterPositionNumber = 127;
        // Copies the module's current elements so the adapters can be appended and the whole list
        // written back in one ReplaceElements call.
        var existItem = moduleItem.Elements.ToList();
        var busAdaptersInSource = GetSourceBusAdapters(module).ToList();
        var position = 0;
        foreach (var busAdapterAccessory in busAdaptersInSource)
        {
            var busAdapterItem = CreateBusAdapter(
                busAdapterAccessory,
                position
            );
            position++;
            // Adapters of modules in the ImBasic article group are marked as built in.
            if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "ImBasic"))
            {
                busAdapterItem.BuiltIn = true;
            }
            AddModuleIoSystem(device, busAdapterItem, busAdapterAccessory);
            existItem.Add(busAdapterItem);
        }
        
        moduleItem.ReplaceElements(existItem);
    }
    /// <summary>
    /// With the default offset of 0 the adapter takes the base position number unchanged.
    /// </summary>
    private IDeviceItem CreateBusAdapter(
        Article busAdapterAccessory, int positionOffset = 0)
    {
        var busAdapterItem = AutomationMlFactory.CreateDeviceItem(name: busAdapterAccessory.Name);
        AutomationMlAttributesHelper.AddBusAdapterPropertyValues(ProductService, busAdapterItem,
            busAdapterAccessory, EquipmentIdentifierService, _busAdapterPositionNumber + positionOffset);
        return busAdapterItem;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var racks = device
            .GetArticlesAllWithOrderOnly<Rack>(SolutionGraph)
            .ToList();

        var rackModuleItems = new List<IDeviceItem>();

        for (var i = 0; i < racks.Count; i++)
        {
            var rack = racks[i];
            // The loop index is passed on, so racks are numbered by their order in the list.
            var item = GetRackWithModules(device, rack, i);
            // An extension rack gets no item of its own; its module elements are appended to the
            // last item added. For racks [main, extension, extension] the result is one item
            // holding all modules. If the first rack is itself an extension, the list is still
            // empty and it is added as its own item.
            if (IsExtensionRack(rack) && rackModuleItems.Count > 0)
                rackModuleItems.Last().AddElements(item.Elements);
            else
                rackModuleItems.Add(item);
        }

        return rackModuleItems;
    }

    private bool IsExtensionRack(Rack rack)
    {
        return rack.RackType == "Extension";
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(
        Device device,
        Rack rack,
        bool withConnectionReceiver)
    {
        // A null rack yields no items.
        if (rack is null)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

        var slots = rack
            .GetSlots(SolutionGraph)
            .Where(s => s.Visible);
        var deviceItems = new List<IDeviceItem>();
        // Only the first module that is not an IM module gets a connection receiver, and only when
        // withConnectionReceiver is true; the flag is then cleared.
        var addConnectionAdapter = true;
        foreach (var slot in slots)
        {
            var module = slot.PluggedModule(SolutionGraph);
            if (module is null)
            {
                continue;
            }

            var moduleItem = CreateModuleItem(device, module);

            if (addConnectionAdapter &&
                AutomationMlStructureHelper.IsImModule(ProductService, module) == false &&
                withConnectionReceiver)
            {
                var moduleItemsWithoutConnectionAdapter = moduleItem.Elements.OfType<IDeviceItem>()
                    .ToList();
                // The receiver takes the next position after the highest child device item: with
                // children at 1 and 3 it gets 4, and with none it gets 1.
                var positionNumber = moduleItemsWithoutConnectionAdapter.Any()
                    ? moduleItemsWithoutConnectionAdapter.Max(e => e.PositionNumber)
                    : 0;
                var conRecItem = AutomationMlFactory.CreateDeviceItem(name: "ET-Connection Receiver");
                conRecItem.BuiltIn = true;
                conRecItem.PositionNumber = positionNumber + 1;
                moduleItem.AddElement(conRecItem);
                addConnectionAdapter = false;
            }
            
            if (AutomationMlStructureHelper.ShouldHaveBusAdapters(ProductService,module))
            {
                AddBusAdapters(device, moduleItem, module);
            }

            // SplitSpecialImBundle may overwrite the module's Mlfb, so the order number is read
            // from the module it returns.
            var splittedSpecialImBasic = SplitSpecialImBundle(module, moduleItem);
            var orderNumber = AutomationMlStructureHelper.GetOrderNumber(splittedSpecialImBasic.Mlfb);
            moduleItem.TypeIdentifier = "OrderNumber:" + orderNumber;

            moduleItem.AddElements(GetAccessories(device, module));
            deviceItems.Add(moduleItem);
        }

        return deviceItems;
    }

    /// <summary>
    /// Bus adapters are excluded here because AddBusAdapters already adds them as child items.
    /// </summary>
    protected override IEnumerable<Article> FilterAccessories(
        IEnumerable<Article> accessories) 
        => accessories.Where(x => !IsBusAdapter(x));

    private IEnumerable<Article> GetSourceBusAdapters(Article article) 
        => article.GetSubArticlesDirect<Article>(SolutionGraph).Where(IsBusAdapter).ToList();

    private bool IsBusAdapter(Article article) 
        => ProductService.IsMemberOfArticleGroup(article.Mlfb, "BusAdapter");

    protected override IEnumerable<IDeviceItem> GetAccessories(Device device, Article article)
    {
        // Modules in the TechnologyModuleFlowTransmitter group export no accessory items.
        if (ProductService.IsMemberOfArticleGroup(article.Mlfb, "TechnologyModuleFlowTransmitter"))
            return [];

        return base.GetAccessories(device, article);
    }

    protected override bool ModuleNetworkInterfaceFilter(NetworkInterface fi,
        Identifiable article)
    {
        // Bus adapter articles always pass the interface filter; all other articles defer to the
        // base rule.
        if (article is Article art && IsBusAdapter(art))
            return true;

        return base.ModuleNetworkInterfaceFilter(fi, article);
    }

    /// <summary>
    /// If BundleDefinition maps the Mlfb to a different value (ignoring case), the module's Mlfb is
    /// overwritten in place. Its first network interface then becomes a Profibus node that replaces
    /// the item's elements. Otherwise the module is returned untouched.
    /// </summary>
    private Module SplitSpecialImBundle(Module module, IDeviceItem deviceItem)
    {
        var mlfb = BundleDefinition.MapTstToTiaPortal(module.Mlfb);

        if (mlfb.Equals(module.Mlfb, StringComparison.InvariantCultureIgnoreCase))
            return module;

        module.Mlfb = mlfb;

        var networkInterface = module.GetNetworkInterfaces(SolutionGraph).FirstOrDefault();
        if (networkInterface == null)
            return module;

        var itf = AutomationMlFactory.CreateCommunicationInterface(networkInterface.Name);
        var n = AutomationMlFactory.CreateNode(networkInterface.NetworkType, networkInterface.NetworkType,
            networkInterface.Address, networkInterface.SubnetMask);
        n.Type = "Profibus";
        // Records the new node's ID on the source interface under the AutomationMlNodeId property.
        networkInterface.SetProperty("AutomationMlNodeId", n.ID);
        var nodes = new List<IModelBase> { n };

        itf.AddElement(n);
        // ReplaceElements drops the item's earlier children, which here includes any connection
        // receiver or bus adapters added before this call.
        deviceItem.ReplaceElements(nodes);
        deviceItem.UseAsCommunicationInterface();
        return module;
    }
}
