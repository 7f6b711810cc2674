using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

#region Summary

/// <summary>
/// Converter for a device of type S71200
/// </summary>

#endregion

internal class S71200DeviceImportConverter(
    ISolutionGraph localSolutionGraph,
    IProductService productService,
    IFailsafeService failsafeService,
    IAccessoryTypeService accessoryTypeService,
    IDeviceFactoryService deviceFactoryService,
    IAutomationProject automationProject,
    string deviceTypeId)
    : DeviceImportConverterBase(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
{
    /// <summary>
    /// Names of the two sub-slots of rack slot 0; the CPU lookup below needs a slot named PositionA
    /// to exist or First throws.
    /// </summary>
    private const string PositionA = "0-A";
    private const string PositionB = "0-B";

    /// <summary>
    /// Assumes the device was already given an unplugged rack; if none exists nothing is plugged.
    /// </summary>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // get first child of the device - normally there is only one child which is the the rack
        var rack = automationDevice.Elements.FirstOrDefault();
        if (rack == null)
            return;

        // get and check the first rack of the device
        var tstRack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == tstRack)
            return;

        //  get all device items of the rack which are directly connected to the device
        var deviceItems = rack.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, tstRack);
    }
        
    /// <summary>
    /// Items are handled in document order, which matters because the CPU slot choice depends on
    /// what is already plugged.
    /// </summary>
    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        foreach (var deviceItem in deviceItems)
        {
            // Items without a matching article are skipped together with their sub-items and
            // signal boards.
            var article = deviceItem.GetDeviceItemArticle();
            if (null == article)
                continue;

            // for S7-1200, the automation ml structure says that:
            // - position: 1000 means "PROFINET interface (X1)"
            // - position: 2000 means "Profinet interface (X2)"
            // - position: 0 or 1 means slot 1, position: 2 or 3 means slot 2 (in general 2n or 2n+1 means slot n)
                
            // S7-1200 AML structure: CPU directly contains PROFINET interfaces as child DeviceItems
            // ├─ 0: position: 0 (1st CPU variant with PROFINET iface that is NOT followed by with HMI)
            // ├─ 0: position: 1 (1st CPU variant with PROFINET iface that is followed by HMI)
            // ├─ 1: position: 1000 (PROFINET iface X1)
            // ├─ 2: position: 2000 (PROFINET iface X2)
            // ├─ 3: position: 0 (2nd CPU variant)
            // ├─ 5: position: 0 (3rd CPU variant with PROFINET iface that is NOT followed by HMI)
            // ├─ 5: position: 1 (3rd CPU variant with PROFINET iface that is followed by HMI)
            // ├─ 6: position: 1000
            // ├─ 7: position: 2000
                
            // TST S7-1200 structure (see function CreateS71200Device:
            // Device (-1, slot: null)
            // ├─ Rack (0, slot start: 0)
            // ├──Rack slot (0)
            // ├────CPU (slot: 0-A)
            // ├────Optional module (slot: 0-B)
            // ├────AO-Mod (slot: 1)
            // ├────DO-Mod (slot: 2)
            // ├──Rack slot (1000) (content is for consistency, not used for S7-1200 as no extra modules can be plugged)
            // ├────AM-Mod (slot: 1)
            // ├──Rack slot (2000)
            // ├────AO-Mod (slot: 1)
                
            // - CPU: position = 0 => slot 0-A, or slot 0-B if slot 0-A is already occupied
            // - DM: position = 1000 => slot 0-A; position = 2000 => slot 0-B
            // - SM: position = n => slot n (in TST: part of racks)
            var slotNumber = deviceItem.PositionNumber switch
            {
                // CPU
                0 => rack.GetSlots(LocalSolutionGraph).First(slot => slot.Name == PositionA).PluggedModule(LocalSolutionGraph) != null ? PositionB : PositionA,

                // DM
                1000 => PositionA,
                2000 => PositionB,

                // SM
                _ => deviceItem.PositionNumber.ToString()
            };

            // The slot string is either a sub-slot name or the raw position, e.g. position 3 gives
            // slot "3".
            var module = CreateArticle(rack, slotNumber, deviceItem, article.Mlfb);
            var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, module);

            var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
            // Items without children need no board handling.
            if (!subDeviceItems.Any()) continue;

            // Handle pluggable modules like S71200 Signalboards that must be plugged into a CPU
            var signalBoardArticle = GetSignalBoardArticle(subDeviceItems);
            // Only one board per item is plugged: the first child in the Signalboard, BatteryBoard
            // or Communicationboard group.
            if (null == signalBoardArticle)
                continue;
            // The board goes into the created module, so the module must expose outgoing slots.
            PlugSignalBoard(module, signalBoardArticle);
        }
    }

    private Article? GetSignalBoardArticle(IEnumerable<IDeviceItem> deviceItems)
    {
        var articles = AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, deviceItems);
        
        // The first article in any of the three groups wins; other children are ignored.
        return articles.FirstOrDefault(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Signalboard") 
                                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "BatteryBoard") 
                                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "Communicationboard"));
    }

    private void PlugSignalBoard(Article module, Article signalBoard)
    {
        // The cast yields null if the article is not a Module, so this method relies on a Module
        // being passed.
        var slots = (module as Module).GetSlotsOutgoing(LocalSolutionGraph).ToList();
        // The first outgoing slot is taken whether or not it is occupied.
        var firstFreeSlot = slots.FirstOrDefault();
        // Modules without outgoing slots drop the board silently.
        if (null == firstFreeSlot)
            return;
            
        firstFreeSlot.Add(signalBoard, LocalSolutionGraph);
        // Interfaces and ports are set after plugging so they are attached to the placed board.
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(signalBoard, LocalSolutionGraph, ProductService);
    }
}
