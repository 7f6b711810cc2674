/*
 * Imports a device by taking the first element of the source device as the container and plugging
 * each of its direct child items into the device's first unplugged rack, at the item's own
 * position number. Each created module gets interfaces whose labels have all zeros removed, its
 * equipment identifier, and accessories. The accessories come from its sub-items' MLFBs, or are
 * the factory defaults when it has no sub-items.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
///     Converter class for ET200 Clean device import.
/// </summary>
internal sealed class Et200CleanDeviceImportConverter : DeviceImportConverterBase
{
    public Et200CleanDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Nothing is imported when the source device has no elements or the target device has no
        // unplugged rack.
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

    /// <summary>
    /// Adds each sub-item's MLFB as an accessory one at a time; items with a null, empty or
    /// whitespace MLFB are skipped.
    /// </summary>
    private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> deviceItems, Article article)
    {
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            string mlfb = deviceItem.GetDeviceItemMlfb();
            if (string.IsNullOrWhiteSpace(mlfb))
            {
                continue;
            }

            DeviceFactory.AddAccessories(article, mlfb.Yield());
        }
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            Article artilce = deviceItem.GetDeviceItemArticle();

            if (null == artilce)
            {
                continue;
            }

            int positionNumber = deviceItem.PositionNumber;
            Article newItem = CreateArticle(rack, positionNumber.ToString(), deviceItem, artilce.Mlfb);

            // Materialized so the relabeled instances are the same ones handed to
            // BuildNetworkInterfacesAndPorts.
            var ci = deviceItem.GetDeviceItemInterfaces()
                .ToList();

            ci.ForEach(RemoveZeroFromInterfaceName);

            BuildNetworkInterfacesAndPorts(device, ci, newItem);
            SetEquipmentIdentifierFromDeviceItem(newItem, deviceItem);

            var deviceItemSubItems = deviceItem.Elements.OfType<IDeviceItem>()
                .ToList();

            // Default accessories are added only when the item has no child items; otherwise the
            // child items form the whole accessory list.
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

    /// <summary>
    /// Strips every '0' character, not just a leading or trailing one: X10 becomes X1 and X100 also
    /// becomes X1.
    /// </summary>
    private static void RemoveZeroFromInterfaceName(ICommunicationInterface i)
    {
        if (!string.IsNullOrEmpty(i.Label) && i.Label.Contains('0'))
        {
            i.Label = i.Label.Replace("0", "");
        }
    }
}
