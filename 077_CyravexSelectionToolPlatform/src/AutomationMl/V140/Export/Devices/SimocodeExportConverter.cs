/*
 * Exports a device as a Simocode device. A PN rack identifier is used when the head module belongs
 * to the Profinet or EthernetIp group. CreateDevice stores that decision in _requiresPnRack, which
 * GetRackWithModules and AdjustSlotNumber read later, so CreateDevice must run first for the same
 * device. Rack items come from the visible slots in position order. Their slot numbers are
 * remapped and the items are returned sorted by the new number.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class SimocodeExportConverter : ExportConverterBase
{
    #region Member

    /// <summary>
    /// Overwritten on each GetRackWithModules call, so it refers only to the last rack built.
    /// </summary>
    private IDeviceItem _rackItem;
    /// <summary>
    /// Set once per device in CreateDevice. Until then it keeps the previous device's value.
    /// </summary>
    private bool _requiresPnRack;

    private const string DeviceTypeIdentifier = "System:Device.Simocode";
    private const string RackIdentifier = "System:Rack.SimocodePro";
    private const string RackIdentifierPn = "System:Rack.SimocodeProPN";

    #endregion

    public SimocodeExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    public override IDevice CreateDevice(Device device)
    {
        _requiresPnRack = RequiresPnRack(device);
        
        var result = AutomationMlFactory.CreateDevice(device);
        AutomationMlAttributesHelper.AddDevicePropertyValues(result, device.DeviceTypeId);
        result.TypeIdentifier = DeviceTypeIdentifier;
        return result;
    }

    private bool RequiresPnRack(Device device)
    {
        var headModule = device.GetArticlesPluggedInRacks<Article>(SolutionGraph).FirstOrDefault(IsHeadModule);

        // A device without a BaseUnit article gets the standard rack identifier.
        return headModule != null && (IsProfinet(headModule) || IsEthernet(headModule));
    }

    protected override IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        _rackItem = AutomationMlFactory.CreateDeviceItem(rack.Name);
        var rackIdentifier = _requiresPnRack ? RackIdentifierPn : RackIdentifier;
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, rackIdentifier, rackNumber, _rackItem);
        _rackItem.TypeIdentifier = rackIdentifier;

        var moduleItems = CreateRackModuleItems(device, rack);
        _rackItem.ReplaceElements(moduleItems);

        return _rackItem;
    }

    private IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack)
    {
        // Hidden slots are filtered out before counting, so they take no number.
        var slots = rack.GetSlots(SolutionGraph).Where(s => s.Visible).OrderBy(s => s.SlotPositionInRack);
        var modules = new Dictionary<int, IDeviceItem>();
        var counter = 0;
        foreach (var slot in slots)
        {
            // Raised before the empty-slot check, so an empty visible slot still uses a number.
            // The first visible slot counts as 1.
            counter++;
            var article = slot.PluggedModule(SolutionGraph);
            if (null == article)
                continue;

            var slotNumber = AdjustSlotNumber(article, counter);

            var moduleItem = CreateModuleItem(device, article, slotNumber);

            AddAccessories(device, article, moduleItem);

            // Dictionary.Add throws on a repeated key. This happens when two modules map to the
            // same number, for example two Display or Panel modules both mapped to 10.
            modules.Add(slotNumber, moduleItem);
        }

        // Output follows the remapped numbers, not slot order. Without a PN rack, a display at
        // counter 1 maps to 10 and sorts after a module at counter 3, which maps to 5.
        return modules.OrderBy(k => k.Key).Select(k => k.Value);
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

        // An EthernetIp head module gets no IO system. Every other module, including other head
        // modules, gets one.
        if (!isHeadModule || !IsEthernet(article))
        {
            AddModuleIoSystem(device, moduleItem, article);
        }

        if (article is Module module)
        {
            AddChannels(moduleItem, module);
        }

        return moduleItem;
    }

    /// <summary>
    /// Display and Panel modules always map to 10. With a PN rack, CurrentMeasuring maps to 101,
    /// the head module to 0 and the rest to counter minus one, so counter 3 gives 2. Without one,
    /// counters 1 and 2 stay as they are and higher counters move up by two, so 3 gives 5 and 4
    /// gives 6.
    /// </summary>
    private int AdjustSlotNumber(Article article, int slotNumber)
    {
        if (IsDisplay(article) || IsPanel(article))
            return 10;

        if (_requiresPnRack)
        {
            if (IsCurrentMeasuring(article))
                return 101;

            if (IsHeadModule(article))
                return 0;

            return slotNumber - 1;
        }

        if (slotNumber <= 2)
            return slotNumber;

        return slotNumber + 2;
    }

    private bool IsDisplay(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Display");
    }

    private bool IsCurrentMeasuring(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "CurrentMeasuring");
    }

    private bool IsPanel(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Panel");
    }

    private bool IsProfinet(Article headModule)
    {
        return ProductService.IsMemberOfArticleGroup(headModule.Mlfb, "Profinet");
    }

    private bool IsEthernet(Article headModule)
    {
        return ProductService.IsMemberOfArticleGroup(headModule.Mlfb, "EthernetIp");
    }

    private bool IsHeadModule(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "BaseUnit");
    }

    private void AddModulePropertyValues(IDeviceItem moduleItem, Article article, int slotNumber)
    {
        var encodingModuleName = AutomationMlAttributesHelper.GetEncodingModuleName(ProductService, article.Mlfb);

        moduleItem.PositionNumber = slotNumber;
        // The slot suffix keeps names distinct when the same module type appears twice, for
        // example "Name_5" and "Name_6".
        moduleItem.Name = $"{encodingModuleName}_{slotNumber}";
        moduleItem.TypeName = $"{encodingModuleName}_{slotNumber}";
        moduleItem.BuiltIn = false;

        AutomationMlAttributesHelper.SetTypeIdentifier(moduleItem, article, ProductService);
        AutomationMlAttributesHelper.SetEquipmentIdentifierAttributes(moduleItem, EquipmentIdentifierService!, article);
    }

    protected override void AdjustCommunicationInterface(ICommunicationInterface amlInterface, Cyravex.Business.SelectionTool.Model.Network.NetworkInterface tstInterface)
    {
        base.AdjustCommunicationInterface(amlInterface, tstInterface);

        // Labels start at X1: PositionInArticle 0 gives "X1" and 1 gives "X2".
        amlInterface.Label = $"X{tstInterface.PositionInArticle + 1}";
    }
}
