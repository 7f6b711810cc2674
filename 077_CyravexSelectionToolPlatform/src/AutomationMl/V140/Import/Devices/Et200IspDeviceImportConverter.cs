/*
 * Imports a device into the first unplugged rack of the target device, mapping each source item to
 * a rack slot. Before any item is processed, the first slot receives a default power-supply
 * module, and an imported power supply replaces it there. Once an article from the Profinet group
 * has been seen, slots are matched by their position in the rack rather than by name, so item
 * order affects placement. Each placed module receives network interfaces, its equipment
 * identifier, and accessories from its sub-items or the factory defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
///     Converter class for ET200 ISP device import.
/// </summary>
internal class Et200IspDeviceImportConverter : DeviceImportConverterBase
{
    public Et200IspDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// Creates the fixed default power-supply module, plugs it into the given slot, and then
    /// derives its network interfaces and ports from the product data.
    /// </summary>
    private void AddDefaultPowerSupply(Slot slot)
    {
        var supply = SolutionFactory.CreateModule("6ES7138-7EA01-0AA0");
        slot.Add(supply, LocalSolutionGraph);

        supply.SetNetworkInterfacesAndPortsToArticle(LocalSolutionGraph, ProductService);
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // The import stops without error when the source device has no elements or the target
        // device has no unplugged rack.
        var container = automationDevice.Elements.FirstOrDefault();
        if (null == container)
        {
            return;
        }

        Rack rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
            .FirstOrDefault();

        if (null == rack)
        {
            return;
        }

        IEnumerable<IDeviceItem> deviceItems = container.Elements.OfType<IDeviceItem>();

        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // The First() calls below require the rack to have at least one slot.
        var slots = rack.GetSlots(LocalSolutionGraph, false)
            .ToList();

        var isProfinetRack = false;

        AddDefaultPowerSupply(slots.First());

        foreach (IDeviceItem deviceItem in deviceItems)
        {
            Article artilce = deviceItem.GetDeviceItemArticle();

            if (null == artilce)
            {
                continue;
            }

            // The flag is never reset, so it applies to this item and every later one, while
            // earlier items were already placed by slot name.
            if (IsProfinetModule(artilce.Mlfb))
            {
                isProfinetRack = true;
            }

            // A power supply unplugs the default module from the first slot and takes its place
            // there, whatever its position number. It gets no interfaces, equipment identifier or
            // accessories.
            if (Helper.IsPowerSupply(ProductService, artilce.Mlfb))
            {
                slots.First()
                    .Unplug();

                CreateArticle(rack, slots.First()
                        .Name, deviceItem, artilce.Mlfb);
                continue;
            }

            // Items whose position matches no slot are dropped.
            Slot slot = GetSlot(deviceItem, isProfinetRack, slots);

            if (null == slot)
            {
                continue;
            }

            Article newItem = CreateArticle(rack, slot.Name, deviceItem, artilce.Mlfb);

            // For an interface module that is itself a communication interface, only that object
            // is used; otherwise the item's own interface list is read.
            var isIm = Helper.IsInterfaceModule(ProductService, newItem.Mlfb);
            IEnumerable<ICommunicationInterface> ci = GetCommunicationInterfaces(isIm, deviceItem);
            BuildNetworkInterfacesAndPorts(device, ci, newItem);

            SetEquipmentIdentifierFromDeviceItem(newItem, deviceItem);
            var deviceItemSubItems = deviceItem.Elements.OfType<IDeviceItem>()
                .ToList();

            if (deviceItemSubItems.Any())
            {
                CreateAndPlugAccessoryItems(deviceItemSubItems, newItem);
            }
            else
            {
                DeviceFactory.AddDefaultAccessories(newItem);
            }
        }
    }

    private IEnumerable<ICommunicationInterface> GetCommunicationInterfaces(bool isIm, IDeviceItem deviceItem)
    {
        if (isIm && deviceItem is ICommunicationInterface ci)
        {
            return ci.Yield();
        }

        return deviceItem.GetDeviceItemInterfaces();
    }

    /// <summary>
    /// Each sub-item is resolved to its catalog article, and that article's MLFB is added as an
    /// accessory; sub-items without an article are skipped.
    /// </summary>
    private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> deviceItems, Article article)
    {
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            Article artilce = deviceItem.GetDeviceItemArticle();
            if (null == artilce)
            {
                continue;
            }

            DeviceFactory.AddAccessories(article, artilce.Mlfb.Yield());
        }
    }

    /// <summary>
    /// Returns null when no slot matches. Non-Profinet racks compare the slot name to the position
    /// number text. Profinet racks compare the slot's position in the rack, so position 3 matches
    /// the slot whose SlotPositionInRack is 3, whatever its name.
    /// </summary>
    private Slot? GetSlot(IDeviceItem deviceItem, bool isProfinetDevice, IEnumerable<Slot> slots)
    {
        string slotName = deviceItem.PositionNumber.ToString();

        if (!isProfinetDevice)
        {
            // IMs in MFB (IM155-6) is a Port in root of PN Shield => Restrict slots to be queried!
            // But MFB is not in Simatic Manager library => No need to handle this!
            return slots.FirstOrDefault(s => s.Name == slotName);
        }

        return slots.FirstOrDefault(s => s.SlotPositionInRack.ToString() == slotName);
    }

    private bool IsProfinetModule(string mlfb)
    {
        return ProductService.IsMemberOfArticleGroup(mlfb, "Profinet");
    }
}
