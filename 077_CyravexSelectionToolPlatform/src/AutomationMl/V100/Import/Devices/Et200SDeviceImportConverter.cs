/*
 * Imports an ET200S station from an AutomationML device. After the first AML element and the first
 * unplugged rack are found, the items are scanned once to decide whether the station contains a
 * CPU, which shifts the slot of each non-DP item. Each item with an article is created on its slot
 * with all of its interfaces except DP ones. For a CPU item, the DP interface is then imported as
 * its own article on slot 1, moved to a newly inserted slot, and given its interfaces.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

/// <summary>
/// Handles specific adaptions when reading ET200S.
/// </summary>
internal class Et200SDeviceImportConverter : DeviceImportConverterBase
{
    public Et200SDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var module = automationDevice.Elements.FirstOrDefault();
        if (module == null)
        {
            return; // Must not happen
        }

        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == rack)
        {
            return;
        }

        var deviceItems = module.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private bool CheckArticlesForCpu(IEnumerable<Article> articles)
    {
        return articles.Any(art => Helper.IsCpuModule(ProductService, art.Mlfb));
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        IList<IDeviceItem> deviceItemsList = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        var modules = AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, deviceItemsList);
        // A CPU is recognised either by an article that the product data marks as a CPU module, or
        // by an item whose DeviceItemType is "CPU".
        var containsCpu = CheckArticlesForCpu(modules) || deviceItemsList.Any(p => p.DeviceItemType == "CPU");
        foreach (IDeviceItem deviceItem in deviceItemsList)
        {
            var deviceItemArticle = deviceItem.GetDeviceItemArticle();
            if (null == deviceItemArticle)
            {
                continue;
            }

            var slotPosition = GetCorrectSlotPosition(deviceItem, containsCpu);

            var article = CreateArticle(rack, slotPosition.ToString(), deviceItem, deviceItemArticle.Mlfb);
            var interfaces = deviceItem.GetDeviceItemInterfaces();

            // DP interfaces are left out here because TryPlugDpDeviceItem builds them on the DP
            // interface's own article.
            BuildNetworkInterfacesAndPorts(device, interfaces.Where(commInterface => commInterface.TypeName != "DP"), article);
            // Called for every item, but it returns at once for any item that is not a CPU.
            TryPlugDpDeviceItem(device, rack, deviceItem, containsCpu);
        }
    }

    private static int GetCorrectSlotPosition(IDeviceItem deviceItem, bool containsCpu)
    {
        // Every item whose TypeName is "DP" goes to slot 1, whatever its position.
        if (deviceItem.TypeName == "DP")
        {
            return 1;
        }

        int slot = Convert.ToInt32(deviceItem.PositionNumber);
        // Example with a CPU: position 2 gives 0 and stays 0; position 4 gives 2, then 1; position
        // 5 gives 3, then 2. Without a CPU the position is used as is.
        slot = containsCpu ? slot - 2 : slot;

        // If containsCpu, then Cpu is located on Slot 1 and No module is at 0
        if ((containsCpu) && slot != 0)
        {
            slot--;
        }

        return slot;
    }

    private void ReAddSlot(Rack rack, Slot slot, Article article)
    {
        var newSlot = new Slot();
        // The new slot is inserted at the rack position of the slot the article was plugged into,
        // and the article is then handed to the new slot through RePlug.
        rack.InsertSlot(newSlot, slot.SlotPositionInRack, LocalSolutionGraph);
        newSlot.RePlug(article, LocalSolutionGraph);
    }

    private void TryPlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu)
    {
        if (!IsCpuDeviceItem(deviceItem))
        {
            return;
        }

        var dpInterface = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(p => p.TypeName == "DP");
        if (dpInterface == null)
        {
            return;
        }

        // A DP interface without an article is skipped, like other items without one.
        var dpArticle = dpInterface.GetDeviceItemArticle();
        if (null == dpArticle)
        {
            return;
        }

        // Because this interface's TypeName is "DP", the result is always slot 1.
        var slotPosition = GetCorrectSlotPosition(dpInterface, containsCpu);
        var article = CreateArticle(rack, slotPosition.ToString(), dpInterface, dpArticle.Mlfb);
        Slot slot = article.GetSlotIncoming(LocalSolutionGraph);
        ReAddSlot(rack, slot, article);
        var interfaces = dpInterface.GetDeviceItemInterfaces();
        BuildNetworkInterfacesAndPorts(device, interfaces, article);
    }
}
