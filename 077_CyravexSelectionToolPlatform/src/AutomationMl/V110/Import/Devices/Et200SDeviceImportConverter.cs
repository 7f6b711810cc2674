/*
 * Rebuilds the modules of one imported AutomationML device inside a Device by plugging an article
 * for each device item into the device's unplugged Rack. AddRackWithItems takes the first element
 * of the imported device as the rack container and passes its device items to
 * CreateAndPlugDeviceItems. That method decides once whether the set holds a CPU and derives each
 * item's slot from that flag and the item's position number. It then creates the article and
 * builds its network interfaces, leaving out DP ones. For a CPU item, TryPlugDpDeviceItem then
 * adds the CPU's DP interface as its own article in slot 1, moved into a freshly inserted slot,
 * and gives it the DP interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class Et200SDeviceImportConverter : DeviceImportConverterBase
{
    public Et200SDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject, string deviceTypeId) :
        base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is treated as the rack; any further elements of the imported
        // device are not read.
        var rackItem = automationDevice.Elements.FirstOrDefault();

        if (rackItem == null)
        {
            return;
        }

        // The target rack must already exist as an unplugged article of the device; without one
        // nothing is imported.
        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();

        if (null == rack)
        {
            return;
        }

        var deviceItems = rackItem.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private bool CheckArticlesForCpu(IEnumerable<Article> articles)
    {
        // True when the product service recognises any article's Mlfb as a CPU module; false for
        // an empty sequence.
        return articles.Any(art => Helper.IsCpuModule(ProductService, art.Mlfb));
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // Reuses the sequence when it is already a list, otherwise materialises it once so the CPU
        // checks and the loop below do not enumerate the query again.
        var sortedItems = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        var articles = AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, sortedItems);
        // The CPU flag is decided once for the whole set, from either the resolved articles or an
        // item typed "CPU", and shifts the slot of every item in the loop.
        var containsCpu = CheckArticlesForCpu(articles) || sortedItems.Any(p => p.DeviceItemType == "CPU");

        foreach (var deviceItem in sortedItems)
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            var slotPosition = GetCorrectSlotPosition(deviceItem, containsCpu);
            var article = CreateArticle(rack, slotPosition.ToString(), deviceItem, deviceItemArticle.Mlfb);
            var comIfs = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
            // DP interfaces are left out here because TryPlugDpDeviceItem gives them their own
            // article.
            BuildNetworkInterfacesAndPorts(device, comIfs.Where(commInterface => commInterface.TypeName != "DP"), article);

            TryPlugDpDeviceItem(device, rack, deviceItem, containsCpu);
        }
    }

    #region helper methods

    /// <summary>
    /// DP interfaces always land in slot 1. With a CPU present the position drops by two and, if
    /// the result is not zero, by one more: position 5 gives 2, position 3 gives 0, position 2
    /// gives 0. Without a CPU the position number is used as is.
    /// </summary>
    private static int GetCorrectSlotPosition(IDeviceItem deviceItem, bool containsCpu)
    {
        if (deviceItem.TypeName == "DP")
        {
            return 1;
        }

        var slotPosition = Convert.ToInt32(deviceItem.PositionNumber);
        slotPosition = containsCpu ? slotPosition - 2 : slotPosition;

        if (containsCpu && 0 != slotPosition)
        {
            slotPosition--;
        }

        return slotPosition;
    }

    private void ReAddSlot(Rack rack, Slot slot, Article article)
    {
        var newSlot = new Slot();
        // The article was just placed by CreateArticle; a new slot is inserted at that slot's rack
        // position and the article is replugged into it.
        rack.InsertSlot(newSlot, slot.SlotPositionInRack, LocalSolutionGraph);
        newSlot.RePlug(article, LocalSolutionGraph);
    }

    /// <summary>
    /// Acts only on CPU items, and only when the CPU has a communication interface typed "DP" that
    /// resolves to an article; otherwise it returns without change.
    /// </summary>
    private void TryPlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu)
    {
        if (!IsCpuDeviceItem(deviceItem))
        {
            return;
        }

        var dpDeviceItem = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(p => p.TypeName == "DP");
        if (null == dpDeviceItem)
        {
            return;
        }

        var dpArticle = TstStructureHelper.GetDeviceItemArticle(dpDeviceItem);
        if (null == dpArticle)
        {
            return;
        }

        var dpSlotPosition = GetCorrectSlotPosition(dpDeviceItem, containsCpu);
        var article = CreateArticle(rack, dpSlotPosition.ToString(), dpDeviceItem, dpArticle.Mlfb);
        var slot = article.GetSlotIncoming(LocalSolutionGraph);
        ReAddSlot(rack, slot, article);
        var comIfs = TstStructureHelper.GetDeviceItemInterfaces(dpDeviceItem);
        BuildNetworkInterfacesAndPorts(device, comIfs, article);
    }

    #endregion
}
