/*
 * Converts an imported device into the tool's device model by plugging the device items found
 * under the device's first element into the slots of its first unplugged rack. AddRackWithItems
 * finds that element and that rack and hands both to CreateAndPlugDeviceItems. That method first
 * plugs a fixed default module into the rack's first slot. It then creates an article for each
 * item whose article is known and whose position matches a slot, and gives the article interfaces,
 * an equipment identifier and default accessories.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
/// Class that holds methods to convert a AutoamtionDevice representing an ET200ISP V130 device to a Tst device
/// </summary>
internal class Et200IspDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Converstor for ET200ISP device type
    /// </summary>
    /// <param name="localSolutionGraph"> LocalSolutionGraph</param>
    /// <param name="productService"> IProductService</param>
    /// <param name="failsafeService"> IFailsafeService</param>
    /// <param name="accessoryTypeService"> IAccessoryTypeService</param>
    /// <param name="deviceFactoryService"> IDeviceFactoryService</param>
    /// <param name="automationProject"> AutomationProject</param>
    /// <param name="deviceTypeId"> DeviceTypeId of the device to convert</param>
    public Et200IspDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService,
        IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(
        localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
        automationProject, deviceTypeId)
    {
    }
    /// <summary>
    /// The module is created from a fixed order number and is added to the slot before its network
    /// interfaces and ports are set from the product service.
    /// </summary>
    private void AddDefaultPowerSupply(Slot slot)
    {
        var module = SolutionFactory.CreateModule("6ES7138-7EA01-0AA0");
        slot.Add(module, LocalSolutionGraph);
        module.SetNetworkInterfacesAndPortsToArticle(LocalSolutionGraph, ProductService);
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is treated as the rack item; its child device items are the ones
        // plugged, and any other top-level elements are ignored.
        var firstRackItem = automationDevice.Elements.FirstOrDefault();

        // A device without any device items
        if (firstRackItem is null)
            return;

        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == rack)
            return;

        var deviceItems = firstRackItem.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // The slots are put into a list once, so that the first-slot access and the lookup for
        // each item reuse the same list; the rack needs at least one slot for First to succeed.
        var slots = rack.GetSlots(LocalSolutionGraph).ToList();

        // Plug power supply in every new ISP
        AddDefaultPowerSupply(slots.First());

        foreach (var deviceItem in deviceItems)
        {
            var postion = deviceItem.PositionNumber;
            var tstArticle = deviceItem.GetDeviceItemArticle();
            if (null == tstArticle)
                continue;

            // Slots are matched by name against the item's position number, so an item at position
            // 3 goes into the slot named "3"; an item with no matching slot is skipped.
            var slot = slots.FirstOrDefault(s => s.Name == postion.ToString());
            if (null == slot)
                continue;

            var article = CreateArticle(rack, slot.Name, deviceItem, tstArticle.Mlfb);
            // For an interface module, the item itself serves as the only communication interface;
            // for any other article, the interfaces are collected from the item.
            var deviceInterfaces = Helper.IsInterfaceModule(ProductService, article.Mlfb)
                ? ((ICommunicationInterface)deviceItem).Yield()
                : deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, deviceInterfaces, article);
            SetEquipmentIdentifierFromDeviceItem(article, deviceItem);
            DeviceFactory.AddDefaultAccessories(article);
        }
    }
}
