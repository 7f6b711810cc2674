using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
///   Device import converter for the et200S.
/// </summary>
internal class Et200SDeviceImportConverter : DeviceImportConverterBase
{
    public Et200SDeviceImportConverter(
        ISolutionGraph localSolutionGraph, IProductService productService,
        IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject, string deviceTypeId)
        : base(
            localSolutionGraph, productService,
            failsafeService, accessoryTypeService,
            deviceFactoryService,
            automationProject, deviceTypeId)
    { }

    /// <summary>
    /// Only the first element of the device is used as the machine root. If the device has no
    /// elements, or there is no unplugged rack, nothing is imported.
    /// </summary>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var machineRoot = automationDevice.Elements.FirstOrDefault();
        if (machineRoot == null)
        {
            return;
        }

        // Rack with slots to plug bus units.
        var tstRack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();

        if (null == tstRack)
        {
            return;
        }

        var deviceItems = machineRoot.Elements.OfType<IDeviceItem>();

        CreateAndPlugDeviceItems(deviceItems, tstDevice, tstRack);
    }

    private bool CheckArticlesForCpu(IEnumerable<Article> articles)
    {
        return articles.Any(art => Helper.IsCpuModule(ProductService, art.Mlfb));
    }

    private void CreateAndPlugDeviceItems(
        IEnumerable<IDeviceItem> deviceItems, Device device,
        Rack rack)
    {
        var list = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        var articles = AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, list);
        // The CPU check looks at both the mapped articles and the raw DeviceItemType, so a CPU is
        // still found when its article is not in the product catalogue. The result shifts every
        // slot position in this bundle.
        var containsCpu = CheckArticlesForCpu(articles) || list.Any(p => p.DeviceItemType == "CPU");

        foreach (var deviceItem in list)
        {
            var tstModule = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (null == tstModule)
            {
                continue;
            }

            // Get the correct slot position from the BU´s device item.
            var correctSlotPosition = GetCorrectSlotPosition(deviceItem, containsCpu);

            // Create article and slot
            var tstBu = CreateArticle(rack, correctSlotPosition.ToString(), deviceItem, tstModule.Mlfb);

            // Create interfaces for module
            var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
            // DP interfaces are left out here because TryPlugDpDeviceItem builds them on the
            // separately plugged DP article. Building them here too would create them twice.
            BuildNetworkInterfacesAndPorts(
                device,
                deviceItemInterfaces.Where(commInterface => commInterface.TypeName != "DP"),
                tstBu);

            TryPlugDpDeviceItem(device, rack, deviceItem, containsCpu);
        }
    }

    /// <summary>
    /// Maps a device item's PositionNumber to a zero-based rack slot. A "DP" item always goes to
    /// slot 1. With a CPU in the bundle, position 5 becomes 5-2=3 and then 2, and position 2
    /// becomes 0 and stays there.
    /// </summary>
    private static int GetCorrectSlotPosition(IDeviceItem deviceItem, bool containsCpu)
    {
        if (deviceItem.TypeName == "DP")
        {
            return 1;
        }

        // Convert.ToInt32 throws if PositionNumber cannot be converted, so the whole rack build
        // stops at that item.
        var correctPosition = Convert.ToInt32(deviceItem.PositionNumber);

        // 1.Wenn CPU -> PositionNumber-1
        // 2.Wenn nämlich Powermoduleim direkten Bündel ist, gibts der die Position 0
        // und für alle anderen steckmodule sind positionen (CPU auf position 0)
        // sind alle positionen -1 -> und powerModul ist bei kein bündel -1 also stimmt einfach positionierung-1

        // Verschiebung um 2 Slots, wenn Bundle einen CPU enthält,
        // da manuell gesteckt ein Slot für nicht austauschbaren Adapter angelegt wird.
        // Ausserdem wird ab 0 gezählt
        correctPosition = containsCpu ? correctPosition - 2 : correctPosition;

        // Position 0 is left as is, so the item that lands on 0 after the shift of two keeps slot
        // 0 instead of going to -1.
        if (containsCpu && correctPosition != 0)
        {
            correctPosition--;
        }

        return correctPosition;
    }

    /// <summary>
    ///   Creates a new slot for the given article on the given rack at the same position, as the given slot is located.
    ///   The existing slot will be removed from rack,
    ///   which also will remove the item plugged in (Pulled). -> The new slot will be plugged afterwards with the given
    ///   article.
    /// </summary>
    /// <param name="rack"> Rack where DP-Article will be plugged. </param>
    /// <param name="slot"> Slot, where DP article will be inserted. </param>
    /// <param name="article"> Article witch will be plugged in new slot. </param>
    private void ReAddSlot(Rack rack, Slot slot, Article article)
    {
        // A fresh slot is inserted at the old slot's position and the article is replugged into
        // it. Per the summary, this pulls the article out of its original slot.
        var trashSlot = new Slot();

        rack.InsertSlot(trashSlot, slot.SlotPositionInRack, LocalSolutionGraph);

        trashSlot.RePlug(article, LocalSolutionGraph);
    }

    private void TryPlugDpDeviceItem(Device device, Rack rack, IDeviceItem deviceItem, bool containsCpu)
    {
        // Only CPU device items carry the DP master/slave interface that needs its own slot.
        if (!IsCpuDeviceItem(deviceItem))
        {
            return;
        }

        // Get Master/Slave, because the already inserted slot can't inserted again.
        // Master/Slave switch has to be deleted and re-added at the correct position
        var mSDeviceItem = deviceItem.Elements.OfType<ICommunicationInterface>().FirstOrDefault(p => p.TypeName == "DP");

        if (mSDeviceItem == null)
        {
            return;
        }

        var msArticle = TstStructureHelper.GetDeviceItemArticle(mSDeviceItem);

        if (null == msArticle)
        {
            return;
        }

        // Get the correct slot position from the BU´s device item.
        var correctSlotPosition = GetCorrectSlotPosition(mSDeviceItem, containsCpu);

        // The DP article is first created at slot 1 and then moved by ReAddSlot, so the order
        // create, get slot, re-add must stay as it is.
        var article = CreateArticle(rack, correctSlotPosition.ToString(), mSDeviceItem, msArticle.Mlfb);
        var slot = article.GetSlotIncoming(LocalSolutionGraph);
        ReAddSlot(rack, slot, article);

        var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(mSDeviceItem);
        BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, article);
    }
}
