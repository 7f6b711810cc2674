/*
 * Imports an S7-1200 G2 device from AutomationML into the TST model. The first unplugged TST rack
 * of the device receives one module per child of the automation device's first element, and each
 * module goes into the slot named by that item's position number. Items whose article cannot be
 * resolved are skipped. Each created module gets its network interfaces and ports. Its sub-items
 * in the Signalboard, BatteryBoard or Communicationboard article groups are then plugged into the
 * module's outgoing slots, in order.
 */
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
/// Converter for a device of type S7-1200
/// </summary>

#endregion

internal class S71200G2DeviceImportConverter(
    ISolutionGraph localSolutionGraph,
    IProductService productService,
    IFailsafeService failsafeService,
    IAccessoryTypeService accessoryTypeService,
    IDeviceFactoryService deviceFactoryService,
    IAutomationProject automationProject,
    string deviceTypeId)
    : DeviceImportConverterBase(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
{
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        AddModulesToRack(automationDevice, tstDevice);
    }
        
    private void AddModulesToRack(IDevice automationDevice, Device device)
    {
        // Without a TST rack there is nowhere to plug modules, so the whole module import is
        // skipped.
        var rack = device.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();

        if (rack == null)
            return;

        // The items are the children of the automation device's first element, which is the rack
        // in the AML structure. The result is null when the device has no elements, and then the
        // method returns.
        var deviceItems = automationDevice.Elements.FirstOrDefault()?.Elements.ToList();

        if (deviceItems == null || !deviceItems.Any())
            return;

        CreateAndPlugDeviceItems(deviceItems.OfType<IDeviceItem>(), device, rack);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        foreach (var deviceItemArticle in deviceItems)
        {
            var article = deviceItemArticle.GetDeviceItemArticle();
            if (null == article)
                continue;
                
            // The slot name is the raw position number, e.g. position 3 becomes slot "3"; unlike
            // the plain S7-1200 converter, positions 0, 1000 and 2000 get no special mapping.
            var module = CreateArticle(rack, deviceItemArticle.PositionNumber.ToString(), deviceItemArticle, article.Mlfb);
            var communicationInterfaces = deviceItemArticle.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, module);

            // Only sub-items with a type identifier whose formatted MLFB is in one of the board
            // groups are plugged; other children are ignored.
            var subArticles = GetCpuSubArticles(deviceItemArticle.Elements).ToList();
            if (subArticles.Count > 0)
                PlugSubArticlesInArticle(module, subArticles);
        }
    }

    private void PlugSubArticlesInArticle(Article article, IEnumerable<IDeviceItem> subItems)
    {
        var slots = (article as Module).GetSlotsOutgoing(LocalSolutionGraph).ToList();
        var modules = AutomationMlStructureHelper.GetDeviceItemArticles(ProductService, subItems);

        // Zip pairs the i-th board with the i-th slot and stops at the shorter sequence. With
        // three boards and two slots, only the first two boards are plugged.
        foreach (var (module, index) in modules.Zip(Enumerable.Range(0, slots.Count)))
        {
            var slot = slots[index];
                
            slot.Add(module, LocalSolutionGraph);
                
            // Interfaces and ports are set only after the board is in its slot.
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module, LocalSolutionGraph, ProductService);
        }
    }

    private IEnumerable<IDeviceItem> GetCpuSubArticles(IEnumerable<IModelBase> subElements)
    {
        return subElements.OfType<IDeviceItem>()
            .Where(item => !string.IsNullOrEmpty(item.TypeIdentifier))
            .Where(item => IsSignalBoardArticle(AutomationMlStructureHelper.GetTstFormattedMlfb(item.TypeIdentifier)));
    }

    private bool IsSignalBoardArticle(string mlfb)
    {
        return ProductService.IsMemberOfArticleGroup(mlfb, "Signalboard") || ProductService.IsMemberOfArticleGroup(mlfb, "BatteryBoard") || ProductService.IsMemberOfArticleGroup(mlfb, "Communicationboard");
    }
}
