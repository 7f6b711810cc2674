/*
 * Imports a device whose first element is read as a rail and turns each device item on that rail
 * into an article in the target device's first unplugged rack. Per item, the slot name comes from
 * its position number, then its network interfaces and ports are built. Then at most one board
 * article taken from its sub-items is plugged into the new module. AddRackWithItems overrides the
 * base hook and drives CreateAndPlugDeviceItems, which in turn uses GetSignalBoardArticle and
 * PlugSignalBoard for each item.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class S71200DeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Slot names used for positions 1000 and 2000; PositionA is also the slot checked when an item
    /// reports position 0.
    /// </summary>
    private const string PositionA = "0-A";
    private const string PositionB = "0-B";

    public S71200DeviceImportConverter(ISolutionGraph? localSolutionGraph, IProductService? productService,
        IFailsafeService? failsafeService, IAccessoryTypeService? accessoryTypeService,
        IDeviceFactoryService? deviceFactoryService, IAutomationProject? automationProject, string? deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
            automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// Does nothing when the device has no first element or the target device has no unplugged
    /// rack; only direct IDeviceItem children of that first element are imported.
    /// </summary>
    protected override void AddRackWithItems(IDevice? automationDevice, Device? tstDevice)
    {
        var rail = automationDevice?.Elements.FirstOrDefault();
        if (rail == null) return;

        var rack = tstDevice?.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == rack) return;

        var deviceItems = rail.Elements.OfType<IDeviceItem>();

        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem>? deviceItems, Device? device, Rack rack)
    {
        foreach (var deviceItem in deviceItems)
        {
            // Items without a resolvable article are skipped entirely, including their sub-items.
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            // Position 2000 becomes "0-B" and 1000 becomes "0-A". Position 0 becomes "0-B" when
            // the rack's slot named "0-A" already holds a module, otherwise "0-A". Any other value
            // is used as text, e.g. 5 becomes "5".
            string positionValue = deviceItem.PositionNumber switch
            {
                2000 => PositionB,
                1000 => PositionA,
                0 => rack?.GetSlots(LocalSolutionGraph, false)?.First(slot => slot.Name == PositionA)
                         .PluggedModule(LocalSolutionGraph) != null
                    ? PositionB
                    : PositionA,
                _ => deviceItem.PositionNumber.ToString()
            };

            var unpluggedDeviceItem = CreateArticle(rack, positionValue, deviceItem, deviceItemArticle.Mlfb);

            var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, unpluggedDeviceItem);

            var subItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();

            if (subItems.Any())
            {
                // Only the first sub-item article in one of the board groups is used, so further
                // boards on the same item are not imported.
                var signalBoardArticle = GetSignalBoardArticle(subItems);

                if (null != signalBoardArticle)
                {
                    PlugSignalBoard(unpluggedDeviceItem, signalBoardArticle);
                }
            }
        }
    }
    
    private Article? GetSignalBoardArticle(IEnumerable<IDeviceItem> deviceItems)
    {
        // Keeps articles whose Mlfb belongs to the "Signalboard", "BatteryBoard" or
        // "Communicationboard" group and returns the first, or null when none match.
        return AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, deviceItems)
            .Where(art =>
                ProductService.IsMemberOfArticleGroup(art.Mlfb, "Signalboard")
                || ProductService.IsMemberOfArticleGroup(art.Mlfb, "BatteryBoard")
                || ProductService.IsMemberOfArticleGroup(art.Mlfb, "Communicationboard")).FirstOrDefault();
    }

    private void PlugSignalBoard(Article? module, Article signalBoard)
    {
        // The board goes into the first outgoing slot, and only when the created article is a
        // Module; otherwise the method returns and no board interfaces are set.
        var slotForSignalBoards = (module as Module)?.GetSlotsOutgoing(LocalSolutionGraph).FirstOrDefault();
        if (null == slotForSignalBoards) return;

        slotForSignalBoards.Add(signalBoard, LocalSolutionGraph);

        // Runs after the board is added to the graph, so its interfaces and ports are attached to
        // an article that is already plugged.
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(signalBoard, LocalSolutionGraph, ProductService);
    }
}
