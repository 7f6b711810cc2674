/*
 * Shared AutomationML export logic for switch-type devices. CreateDevice adds a device type
 * identifier looked up first by the switch article's Mlfb and then by the device type id.
 * CreateRackModuleItems turns each visible plugged slot of a rack into a module item whose
 * position number is parsed from the slot name. ParsePositionNumber also supplies the positions
 * that derived converters compare.
 */
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;
internal abstract class ScalanceExportConverterBase : ExportConverterBase
{
    protected ScalanceExportConverterBase(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    /// <summary>
    /// Create an automation ml device item from the selected device.
    /// </summary>
    /// <param name="device">Selected TST device.</param>
    /// <returns>Exported automation ml device.</returns>
    public override IDevice CreateDevice(Device device)
    {
        // The base device is built first and then only has its type identifier overridden.
        IDevice automationMlDevice = base.CreateDevice(device);
        Article switchArticle = GetSwitchArticle(device);
        if (null == switchArticle)
        {
            return automationMlDevice;
        }

        ValueWithUnit deviceTypeIdentifier = ProductService.GetArticlePropertyValue(switchArticle.Mlfb, "AmlDeviceTypeIdentifier");
        if (deviceTypeIdentifier.IsNull)
        {
            deviceTypeIdentifier = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "AmlDeviceTypeIdentifier");
        }
        // When both lookups are null, the identifier set by the base method is kept.
        if (!deviceTypeIdentifier.IsNull)
        {
            automationMlDevice.TypeIdentifier = deviceTypeIdentifier.AsString(null);
        }

        return automationMlDevice;
    }

    /// <summary>
    /// Returns the first run of digits in the value: "Port 12a" gives 12. A value with no digits,
    /// or a run too large for an int, gives -1. A null value makes Regex.Match throw.
    /// </summary>
    public int ParsePositionNumber(string value)
    {
        var regex = new Regex(@"\d+");
        Match match = regex.Match(value);

        if (match.Success
            && int.TryParse(match.Value, out var positionNumber))
        {
            return positionNumber;
        }

        return -1;
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
    {
        if (rack == null)
            return Enumerable.Empty<IDeviceItem>();

        // Hidden slots are skipped, so they produce no module items.
        IEnumerable<Slot> pluggedSlots = rack.GetSlots(SolutionGraph, false).Where(s => s.Visible);
        var result = new List<IDeviceItem>();
        // The active backplane bus item, if any, is added ahead of the slot items.
        AddActiveBackplaneBus(device, result);
        foreach (Slot slot in pluggedSlots)
        {

            /* [Defect ID:AT-62446 | Description:Nummerierung der Schnittstellen im AMl-Export]
             * Due to a bug of the AMl Map the slot numbers get changed on AMl Import. */
            if (rack.Mlfb == "6GK5204-2AA00-2BD2")
            {
                // This overwrites the model slot's Name in place, and the new name is what
                // ParsePositionNumber reads below. For example, SlotPositionInRack 2 becomes "129"
                // and therefore position 129.
                slot.Name = $"{slot.SlotPositionInRack + 127}";
            }
            Article plugged = slot.PluggedArticle(SolutionGraph);
            if (null == plugged)
            {
                // Empty slots are skipped and leave no placeholder item.
                continue;
            }

            IDeviceItem indutialitem = CreateModuleItem(device, plugged, ParsePositionNumber(slot.Name));

            AddAccessories(device, plugged, indutialitem);

            result.Add(indutialitem);
        }

        return result;
    }
    /// <summary>
    /// Head-module properties are added only for head modules, and channels only when the article
    /// is a Module.
    /// </summary>
    protected IDeviceItem CreateModuleItem(Device device, Article article, int positionNumber)
    {
        IDeviceItem item = AutomationMlFactory.CreateDeviceItem(article.Name);

        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, item, EquipmentIdentifierService, article);
        item.PositionNumber = positionNumber;
        if (AutomationMlStructureHelper.IsHeadModule(ProductService, article))
        {
            AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, item, article);
        }

        AddModuleIoSystem(device, item, article);

        if (article is Module module)
        {
            AddChannels(item, module);
        }

        return item;
    }

    /// <summary>
    /// Gets the switch article from SCALANCE device.
    /// </summary>
    /// <param name="device">Device to gets selected articles from.</param>
    /// <returns>Switch article.</returns>
    protected Article GetSwitchArticle(Device device)
    {
        // find the switch module/rack which is always single
        return device.DeviceTypeId != "NetworkSecurity"
            ? (Article)device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).FirstOrDefault(IsSwitch)
                ?? device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault(IsSwitch)
            : device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph).FirstOrDefault();
    }

    /// <summary>
    /// Decides which ordered module or unplugged rack GetSwitchArticle returns. For NetworkSecurity
    /// devices that method skips this test and takes the first ordered article.
    /// </summary>
    private bool IsSwitch(Article article)
        => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Switch");
}
