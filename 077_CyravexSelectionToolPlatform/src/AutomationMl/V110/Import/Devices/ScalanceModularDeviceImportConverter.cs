/*
 * Imports a modular device in two steps: the single-item path inherited from the base converter
 * runs first, and the first rail's items are then spread into the device's first unplugged rack.
 * The first rail item contributes only its children. Each later item goes into the rack slot named
 * after its position number, but only when that slot exists and is empty. PlugArticleInArticle
 * then walks each item's descendants recursively and creates a child article for every one that
 * has a resolvable article. Both slot naming and the position number depend on the parent
 * article's Mlfb.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class ScalanceModularDeviceImportConverter : ScalanceDeviceImportConverter
{
    public ScalanceModularDeviceImportConverter(ISolutionGraph? localSolutionGraph, IProductService? productService,
        IFailsafeService? failsafeService, IAccessoryTypeService? accessoryTypeService,
        IDeviceFactoryService? deviceFactoryService, IAutomationProject? automationProject, string? deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
            automationProject, deviceTypeId)
    {
    }

    private void AddModulesToRack(IDevice? automationDevice, Device? device)
    {
        var rack = device?.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == rack)
        {
            return;
        }

        // The first element is skipped here because it is the rack's own item, handled on the next
        // line; nothing is plugged if the device has no rail or the rail is empty.
        var firstRail = automationDevice?.Elements.FirstOrDefault();
        if (null == firstRail || !firstRail.Elements.Any())
        {
            return;
        }

        // All elements after the first on the first rail, including any that are not device items;
        // those are dropped by OfType before plugging.
        var deviceItemList = automationDevice?.Elements.First()?.Elements.Skip(1)?.ToList() ?? new List<IModelBase>();

        PlugArticleInArticle(automationDevice?.Elements.First()?.Elements.First() as IDeviceItem, rack, device);

        if (!deviceItemList.Any())
        {
            return;
        }

        CreateAndPlugDeviceItems(deviceItemList.OfType<IDeviceItem>(), device, rack);
    }

    protected override void AddRackWithItems(IDevice? automationDevice, Device? tstDevice)
    {
        // AddRackToDevice must run first; AddModulesToRack then looks up the first unplugged rack
        // of the device.
        AddRackToDevice(automationDevice, tstDevice);
        AddModulesToRack(automationDevice, tstDevice);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem>? deviceItems, Device? device, Rack rack)
    {
        foreach (var adaptedDeviceItem in deviceItems)
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(adaptedDeviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            int slotPosition = adaptedDeviceItem.PositionNumber;
                
            // Slots are matched by exact name, so position 4 needs a slot named "4".
            var helperSlotForModule =
                rack?.GetSlots(LocalSolutionGraph, false).FirstOrDefault(r => r.Name == slotPosition.ToString());

            // Items whose slot is missing or already occupied are skipped, so when two items share
            // a position the first one keeps the slot.
            if (null == helperSlotForModule || !helperSlotForModule.IsEmpty()) continue;

            var unpluggedDeviceItem = CreateArticle(rack, slotPosition.ToString(), adaptedDeviceItem, deviceItemArticle.Mlfb);

            var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(adaptedDeviceItem);

            BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, unpluggedDeviceItem);

            // The item's descendants are plugged into the newly created article, not into the
            // rack.
            PlugArticleInArticle(adaptedDeviceItem, unpluggedDeviceItem, device);
        }
    }

    private string MapSlotName(int positionNumber)
    {
        // Builds slot names such as "0.P3" for position 3.
        return $"0.P{positionNumber}";
    }
    
    private void PlugArticleInArticle(IDeviceItem? deviceItem, Article article, Device? device)
    {
        var deviceItemList = deviceItem?.Elements.ToList()?.OfType<IDeviceItem>()?.ToList();

        foreach (var currentItem in deviceItemList ?? new List<IDeviceItem>())
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(currentItem);

            // When a child has no resolvable article, the parent article is passed on. Its
            // descendants are then plugged into the nearest ancestor that produced an article.
            Article currentPluggedItem = article;

            if (null != deviceItemArticle)
            {
                // Must run before the slot name is built, because it can rewrite the position
                // number that the name is derived from.
                SetPositionNumber(article, currentItem);

                // For the three Mlfbs that GetSlotNameOption excludes, the bare position number is
                // the slot name; every other parent gets the "0.P" form.
                var itemName = GetSlotNameOption(article) ? MapSlotName(currentItem.PositionNumber) : currentItem.PositionNumber.ToString();

                currentPluggedItem = CreateArticle(article, itemName, currentItem, deviceItemArticle.Mlfb);

                // The child item's own interfaces are read here.
                var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(currentItem);

                BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, currentPluggedItem);
            }

            PlugArticleInArticle(currentItem, currentPluggedItem, device);
        }
    }

    private bool GetSlotNameOption(IArticle article)
    {
        // Returns false for exactly these three Mlfb values, which selects the bare position
        // number as slot name.
        return !string.Equals(article.Mlfb, "6GK5204-2AA00-2YF2") &&
               !string.Equals(article.Mlfb, "6GK5204-0BA00-2GF2") &&
               !string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2");
    }
    
    private void SetPositionNumber(IArticle article, IDeviceItem element)
    {
        // Workaround for 6GK5204-2AA00-2BD2 which is in one APC file with another module
        if (string.Equals(article.Mlfb, "6GK5204-2AA00-2BD2"))
        {
            // The position is rebased so 127 becomes 1 and 128 becomes 2. This changes the
            // imported device item itself, so later reads of PositionNumber see the adjusted
            // value.
            element.PositionNumber = element.PositionNumber - 127 + 1;
        }
    }
}
