/*
 * Maps the first rack of an imported automation device onto the first unplugged rack of the target
 * device, creating one article for each device item that resolves to an article. Whether any item
 * is a CPU is decided once for the whole rack, and that decision shifts every non-DP slot
 * position. Non-DP communication interfaces are built onto each new article. A DP interface found
 * under an item that the base class accepts as a CPU becomes its own article at slot 1, is moved
 * into a freshly inserted slot, and gets its own interfaces.
 */
using S = Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

internal class Et200SDeviceImportConverter : DeviceImportConverterBase
{
    public Et200SDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first child element is treated as the rack, so a device with no elements
        // imports nothing.
        var rack = automationDevice.Elements.FirstOrDefault();
        if (rack == null)
        {
            return;
        }

        // Without an unplugged rack in the target device there is nowhere to plug the items, so
        // the import stops here.
        var newRack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == newRack)
        {
            return;
        }

        var dItems = rack.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(dItems, tstDevice, newRack);
    }

    private bool CheckArticlesForCpu(IEnumerable<Article> articles)
    {
        return articles.Any(art => S.Helper.IsCpuModule(ProductService, art.Mlfb));
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // The items are enumerated several times below, so they are materialized once.
        var itemList = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        var articles = AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, itemList);
        // Either a product lookup on the items' order numbers or an item typed "CPU" turns on the
        // CPU offset for every item in the loop.
        var containsCpu = CheckArticlesForCpu(articles) || itemList.Any(p => p.DeviceItemType == "CPU");

        foreach (var item in itemList)
        {
            var article = TstStructureHelper.GetDeviceItemArticle(item);

            if (null == article)
            {
                // Items without a resolvable article are skipped and get no slot.
                continue;
            }

            var slotPosition = GetCorrectSlotPosition(item, containsCpu);

            var newArt = CreateArticle(rack, slotPosition.ToString(), item, article.Mlfb);

            var interfaces = TstStructureHelper.GetDeviceItemInterfaces(item);
            // DP interfaces are left out here because TryPlugDpDeviceItem creates them as a
            // separate article.
            BuildNetworkInterfacesAndPorts(device, interfaces.Where(commInterface => commInterface.TypeName != "DP"), newArt);

            TryPlugDpDeviceItem(device, rack, item, containsCpu);
        }
    }


    /// <summary>
    /// During import the slots need to be adjusted to the new structure.
    /// DP interface -> 1
    /// With CPU:
    /// TST = Position 2 and 3 -> 0
    /// TST = Position 4 and higher -> Position - 3
    /// Without CPU the position is kept.
    /// </summary>
    private static int GetCorrectSlotPosition(IDeviceItem deviceItem, bool containsCpu)
    {
        if (deviceItem.TypeName == "DP")
        {
            return 1;
        }

        var position = Convert.ToInt32(deviceItem.PositionNumber);
        // With a CPU, 5 becomes 3 here and 2 after the decrement; 3 becomes 1 and then 0; 2
        // becomes 0 and stays 0.
        position = containsCpu ? position - 2 : position;
        if (containsCpu && position != 0)
        {
            position--;
        }

        return position;
    }

    private void ReAddSlot(Rack rack, Slot slot, Article article)
    {
        // A new slot is inserted at the article's current slot position, and the article is
        // replugged into it.
        var newSlot = new Slot();
        rack.InsertSlot(newSlot, slot.SlotPositionInRack, LocalSolutionGraph);
        newSlot.RePlug(article, LocalSolutionGraph);
    }

    private void TryPlugDpDeviceItem(Device device, Rack rack, IDeviceItem? deviceItem, bool containsCpu)
    {
        // Items that are not CPUs return before their child interfaces are searched.
        if (!IsCpuDeviceItem(deviceItem))
        {
            return;
        }

        var dpInterface = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(p => p.TypeName == "DP");
        if (dpInterface == null)
        {
            return;
        }

        var dpArticle = TstStructureHelper.GetDeviceItemArticle(dpInterface);
        if (null == dpArticle)
        {
            return;
        }

        var pos = GetCorrectSlotPosition(dpInterface, containsCpu);
        var newArt = CreateArticle(rack, pos.ToString(), dpInterface, dpArticle.Mlfb);
        var slot = newArt.GetSlotIncoming(LocalSolutionGraph);
        ReAddSlot(rack, slot, newArt);
        var dpInterfaces = TstStructureHelper.GetDeviceItemInterfaces(dpInterface);
        BuildNetworkInterfacesAndPorts(device, dpInterfaces, newArt);
    }
}
