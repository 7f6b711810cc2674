/*
 * Imports a device by one of two paths, chosen by whether the target device already has racks.
 * With racks, rail i of the automation device feeds rack i, and each rail's device items become
 * articles at their position numbers. Without racks, only the first device item under the first
 * element is read: it sets the device's location and unit identifiers, and a single article is
 * created without a rack. AddRackToDevice is internal so a subclass can reuse the single-item
 * path.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class ScalanceDeviceImportConverter : DeviceImportConverterBase
{
    public ScalanceDeviceImportConverter(ISolutionGraph? localSolutionGraph, IProductService? productService,
        IFailsafeService? failsafeService, IAccessoryTypeService? accessoryTypeService,
        IDeviceFactoryService? deviceFactoryService, IAutomationProject? automationProject, string? deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
            automationProject, deviceTypeId)
    {
    }

    private void AddRackDeviceItems(IDevice? automationDevice, Device? device)
    {
        var railList = automationDevice?.Elements.ToList() ?? new List<IModelBase>();
        var countRails = railList.Count;
        // Both lists fall back to empty, so a null device or missing elements end at the early
        // return below rather than throwing.
        var rackList = device?.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList() ?? new List<Rack>();

        if (!rackList.Any())
        {
            return;
        }

        // This loop runs over the rails that have a matching rack; extra rails are skipped.
        for (var i = 0; i < countRails && i < rackList.Count; i++)
        {
            // Rails and racks are paired by index; with 3 rails and 2 racks, rails 0 and 1 fill
            // racks 0 and 1.
            var deviceItems = railList[i].Elements.OfType<IDeviceItem>();

            CreateAndPlugDeviceItems(deviceItems, device, rackList[i]);
        }
    }

    internal void AddRackToDevice(IDevice? automationDevice, Device? device)
    {
        // Only the first IDeviceItem under the first element is read; other elements and later
        // items are ignored.
        var deviceItem = automationDevice?.Elements.FirstOrDefault()?.Elements.OfType<IDeviceItem>().FirstOrDefault();

        if (null == deviceItem) return;

        // The item's IEC location identifier is stored as the Location equipment identifier and
        // its plant designation as the Unit identifier, both before the article is created.
        device.SetEquipmentIdentifierProperty(deviceItem.LocationIdentifierIec, EquipmentTypeEnum.Location);
        device.SetEquipmentIdentifierProperty(deviceItem.PlantDesignationIec, EquipmentTypeEnum.Unit);

        CreateAndPlugSingleDeviceItem(deviceItem, device);
    }

    protected override void AddRackWithItems(IDevice? automationDevice, Device? tstDevice)
    {
        // This check decides between filling existing racks by rail and creating a single article
        // for the device.
        if (TstStructureHelper.HasDeviceRacks(LocalSolutionGraph, tstDevice))
        {
            AddRackDeviceItems(automationDevice, tstDevice);
        }
        else
        {
            AddRackToDevice(automationDevice, tstDevice);
        }
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem>? deviceItems, Device? device, Rack rack)
    {
        // Only the items passed in are turned into articles; their own sub-items are not visited
        // here.
        foreach (var deviceItem in deviceItems)
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            var unpluggedDeviceItem = CreateArticle(rack, deviceItem.PositionNumber.ToString(), deviceItem, deviceItemArticle.Mlfb);

            var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, unpluggedDeviceItem);
        }
    }

    private void CreateAndPlugSingleDeviceItem(IDeviceItem? deviceItem, Device? device)
    {
        var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);

        if (null == deviceItemArticle)
        {
            return;
        }

        // This CreateArticle overload takes no rack or slot name, so the article is created
        // without being placed at a position.
        var unpluggedDeviceItem = CreateArticle(deviceItem, deviceItemArticle.Mlfb);

        var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

        BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, unpluggedDeviceItem);
    }
}
