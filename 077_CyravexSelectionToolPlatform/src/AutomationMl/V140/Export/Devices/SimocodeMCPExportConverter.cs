/*
 * Exports a device as a SimocodeM device with one fixed rack identifier. Every Module plugged into
 * any rack of the device becomes an item. The item's slot number depends only on its article
 * group, and the items are emitted sorted by that number. EthernetIp head modules get no IO
 * system. Other modules get one, and modules get their channels. Communication interfaces are
 * labelled X1, X2 and so on from their position in the article.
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

internal class SimocodeMCPExportConverter : ExportConverterBase
{
    #region Member
    /// <summary>
    /// Replaced on every GetRackWithModules call, so only the last rack built is kept.
    /// </summary>
    private IDeviceItem _rackItem;

    private const string DeviceTypeIdentifier = "System:Device.SimocodeM";
    private const string RackIdentifier = "System:Rack.SimocodeM";

    #endregion

    public SimocodeMCPExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    public override IDevice CreateDevice(Device device)
    {
        var result = AutomationMlFactory.CreateDevice(device);
        AutomationMlAttributesHelper.AddDevicePropertyValues(result, device.DeviceTypeId);
        result.TypeIdentifier = DeviceTypeIdentifier;
        return result;
    }

    protected override IDeviceItem GetRackWithModules(Device device, Rack rack, int rackNumber)
    {
        _rackItem = AutomationMlFactory.CreateDeviceItem(rack.Name);
        AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, RackIdentifier, rackNumber, _rackItem);
        _rackItem.TypeIdentifier = RackIdentifier;

        var moduleItems = CreateRackModuleItems(device);
        _rackItem.ReplaceElements(moduleItems);

        return _rackItem;
    }

    private IEnumerable<IDeviceItem> CreateRackModuleItems(Device device)
    {
        var modules = new List<KeyValuePair<int, IDeviceItem>>();

        // Modules come from all racks of the device, and the rack argument of GetRackWithModules
        // is not used in choosing them.
        foreach (var article in device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph))
        {
            var slotNumber = GetSlotNumber(article);

            var moduleItem = CreateModuleItem(device, article, slotNumber);

            AddAccessories(device, article, moduleItem);

            // Several modules may get the same slot. For example, two modules in none of the
            // groups both map to 100, and two head modules both map to 0. All of them are kept.
            modules.Add(new KeyValuePair<int, IDeviceItem>(slotNumber, moduleItem));
        }

        // OrderBy is stable, so modules that share a slot number keep the order in which they were
        // enumerated.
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

        // Ethernet head modules are the only items that get no IO system.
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
    /// Checks run in a fixed order, so an article in both Panel and BaseUnit gets 30. After
    /// sorting, the order is head module (0), CurrentVoltageMeasuring (2), panel (30), and all
    /// other modules (100).
    /// </summary>
    private int GetSlotNumber(Article article)
    {
        if (IsPanel(article))
            return 30;

        if(IsHeadModule(article))
            return 0;

        if(IsVoltage(article))
            return 2;

        return 100;
    }

    private bool IsPanel(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Panel");
    }

    private bool IsVoltage(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "CurrentVoltageMeasuring");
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

        // PositionNumber also supplies the name suffix, so two modules sharing 100 get the same
        // Name and TypeName.
        moduleItem.PositionNumber = slotNumber;
        moduleItem.Name = $"{encodingModuleName}_{slotNumber}";
        moduleItem.TypeName = $"{encodingModuleName}_{slotNumber}";
        moduleItem.BuiltIn = false;

        AutomationMlAttributesHelper.SetTypeIdentifier(moduleItem, article, ProductService);
        AutomationMlAttributesHelper.SetEquipmentIdentifierAttributes(moduleItem, EquipmentIdentifierService!, article);
    }

    protected override void AdjustCommunicationInterface(ICommunicationInterface amlInterface, Cyravex.Business.SelectionTool.Model.Network.NetworkInterface tstInterface)
    {
        base.AdjustCommunicationInterface(amlInterface, tstInterface);

        // PositionInArticle 0 gives the label "X1".
        amlInterface.Label = $"X{tstInterface.PositionInArticle + 1}";
    }
}
