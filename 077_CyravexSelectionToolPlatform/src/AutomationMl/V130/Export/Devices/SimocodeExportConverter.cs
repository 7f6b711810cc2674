/*
 * Exports a SIMOCODE device whose rack type and module positions depend on its head module.
 * CreateDevice must run first: it records in a field whether the first base-unit article plugged
 * into the racks is in the Profinet or EthernetIp group. GetRackWithModules and AdjustSlotNumber
 * read that flag later, so the converter carries state from a device to its racks. Each rack is
 * rebuilt from its visible slots, and every plugged module gets a remapped position number. The
 * items are then sorted by that number and replace the rack's elements.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class SimocodeExportConverter : ExportConverterBase
{
    private IDeviceItem? _rackItem;
    /// <summary>
    /// Set by CreateDevice for each device; it selects both the PN rack identifier and the PN
    /// numbering rules in AdjustSlotNumber.
    /// </summary>
    private bool _requiresPnRack;

    private const string DeviceTypeIdentifier = "System:Device.Simocode";
    private const string RackIdentifier = "System:Rack.SimocodePro";
    private const string RackIdentifierPn = "System:Rack.SimocodeProPN";

    public SimocodeExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {}

    public override IDevice CreateDevice(Device device)
    {
        _requiresPnRack = RequiresPnRack(device);
        var result = AutomationMlFactory.CreateDevice(device);
        result.AddDevicePropertyValues(device.DeviceTypeId);
        result.TypeIdentifier = DeviceTypeIdentifier;
        return result;
    }

    private bool RequiresPnRack(Device device)
    {
        // Only the first article in the BaseUnit group counts; with none, the standard rack is
        // used.
        var headModule = device.GetArticlesPluggedInRacks<Article>(SolutionGraph).FirstOrDefault(IsHeadModule);

        return headModule != null && (IsProfinet(headModule) || IsEthernet(headModule));
    }

    protected override IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        _rackItem = AutomationMlFactory.CreateDeviceItem(rack.Name);
        var rackType = _requiresPnRack ? RackIdentifierPn : RackIdentifier;
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, rackType, rackNumber, _rackItem);
        _rackItem.TypeIdentifier = rackType;

        var moduleItems = CreateRackModuleItems(device, rack);

        _rackItem.ReplaceElements(moduleItems);

        return _rackItem;
    }

    private IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack)
    {
        var slots = rack
            .GetSlots(SolutionGraph)
            .Where(s => { return s.Visible; })
            .OrderBy(s => { return s.SlotPositionInRack; });

        var positionNumberModuleItemsMapping = new Dictionary<int, IDeviceItem>();
        var counter = 0;

        foreach (var slot in slots)
        {
            // Incremented before the empty-slot check, so an empty visible slot still shifts the
            // numbers of every slot after it.
            counter++;

            var module = slot.PluggedModule(SolutionGraph);
            if (null == module)
            {
                continue;
            }

            // Two modules that map to the same adjusted number, such as a display and a panel both
            // on 10, make the Dictionary.Add below throw ArgumentException.
            var slotNumber = AdjustSlotNumber(module, counter);
            var moduleItem = CreateModuleItem(device, module, slotNumber);
            AddAccessories(device, module, moduleItem);
            // ReSharper disable once AssignNullToNotNullAttribute
            positionNumberModuleItemsMapping.Add(slotNumber, moduleItem);
        }

        // Items are ordered by adjusted number rather than slot order, so on a PN rack the head
        // module at 0 comes first and current measuring at 101 comes last.
        return positionNumberModuleItemsMapping
            .OrderBy(k => { return k.Key; })
            .Select(k => { return k.Value; });
    }

    private IDeviceItem CreateModuleItem(Device device, Article article, int slotNumber)
    {
        var moduleItem = AutomationMlFactory.CreateDeviceItem(article.Name);
        AddModulePropertyValues(moduleItem, article, slotNumber);

        var isHeadModule = IsHeadModule(article);

        if (isHeadModule)
        {
            moduleItem.DeviceItemType = "HeadModule";
        }

        // Every module gets an IO system except a head module in the EthernetIp group; a Profinet
        // head module still gets one.
        if (!isHeadModule || !IsEthernet(article))
        {
            AddModuleIoSystem(device, moduleItem, article);
        }

        if (article is Cyravex.Business.SelectionTool.Model.Module module)
        {
            AddChannels(moduleItem, module);
        }

        return moduleItem;
    }

    /// <summary>
    /// Maps the visible-slot counter to a position number. Display and panel go to 10 in both
    /// layouts, and they are checked first. On a PN rack, current measuring goes to 101, the head
    /// module to 0 and the rest to counter minus 1, so counter 3 becomes 2. Otherwise counters 1
    /// and 2 stay as they are and higher ones gain 2, so counter 3 becomes 5, leaving 3 and 4
    /// unused.
    /// </summary>
    private int AdjustSlotNumber(Article article, int slotNumber) //NOSONAR
    {
        if (IsDisplay(article) || IsPanel(article))
        {
            // Display and TCP (Panel) have a fixed slot number 10
            return 10;
        }

        if (_requiresPnRack)
        {
            // With PN-Rack SIMOCODE has a fixed 101 slot number for chip assemblies
            if (IsCurrentMeasuring(article))
            {
                return 101;
            }

            // With Profinet-Interface the slot number must be 0
            if (IsHeadModule(article))
            {
                return 0;
            }

            // All other modules has the slot number decreased by 1
            return slotNumber - 1;
        }

        // Slots 1 and 2 remains, all other slots are increased by 2
        if (slotNumber <= 2)
        {
            return slotNumber;
        }
        return slotNumber + 2;
    }

    private bool IsDisplay(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Display");

    private bool IsCurrentMeasuring(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "CurrentMeasuring");

    private bool IsPanel(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Panel");

    private bool IsProfinet(Article headModule) => ProductService.IsMemberOfArticleGroup(headModule.Mlfb, "Profinet");

    private bool IsEthernet(Article headModule) => ProductService.IsMemberOfArticleGroup(headModule.Mlfb, "EthernetIp");

    private void AddModulePropertyValues(IDeviceItem moduleItem, Article article, int slotNumber) //NOSONAR
    {
        var name = AutomationMlAttributesHelper.GetEncodingModuleName(ProductService, article.Mlfb);
        moduleItem.PositionNumber = slotNumber;
        // Name and type name share the position suffix: an encoding name N at position 5 gives
        // "N_5", so the same module type on two positions gets two names.
        moduleItem.Name = $"{name}_{slotNumber}";
        moduleItem.TypeName = $"{name}_{slotNumber}";
        moduleItem.BuiltIn = false;

        moduleItem.SetTypeIdentifier(article, ProductService);
        moduleItem.SetEquipmentIdentifierAttributes(EquipmentIdentifierService, article);
    }

    private bool IsHeadModule(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit");

    protected override void AdjustCommunicationInterface(ICommunicationInterface amlInterface, NetworkInterface tstInterface)
    {
        base.AdjustCommunicationInterface(amlInterface, tstInterface);
        // Set after the base adjustment, so this label is the one kept; PositionInArticle counts
        // from zero, so 0 gives "X1".
        amlInterface.Label = $"X{tstInterface.PositionInArticle + 1}";
    }
}
