/*
 * Exports a wireless access device by finding its first article in the ScalanceW group. From it
 * the converter builds the AML device and one rack that holds the article's module. CreateDevice
 * and GetRackDeviceItems each look the article up again through GetScalanceWDevice. When no
 * article is found, the device gets no article-based type identifier and no rack items.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class IwlanExportConverter : ExportConverterBase
{
    private const string CentralRackName = "SCALANCE W rack";
    private const int CentralRackNumber = 0;

    public IwlanExportConverter(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state)  :
        base(solutionGraph, productService, equipmentIdentifierService, state)
    {}

    public override IDevice CreateDevice(Device device)
    {
        // A null device fails at once with an AutomationMlException instead of reaching the
        // factory.
        if (null == device)
        {
            throw new AutomationMlException("Device is not set.");
        }

        var amlDevice = AutomationMlFactory.CreateDevice(device);

        AutomationMlAttributesHelper.AddDevicePropertyValues(amlDevice, device.DeviceTypeId);

        var article = GetScalanceWDevice(device);

        // Without a ScalanceW article the device keeps whatever type identifier the factory set.
        if (null != article)
        {
            amlDevice.TypeIdentifier = AutomationMlStructureHelper.GetAmlDeviceTypeIdentifier(article.Mlfb, ProductService);
        }

        return amlDevice;
    }

    private IDeviceItem CreateRackItem(Article article)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(CentralRackName);

        deviceItem.TypeIdentifier = AutomationMlStructureHelper.GetAmlRackTypeIdentifier(article.Mlfb, ProductService);
        deviceItem.TypeName = "Rail";
        // The single rack sits at position 0, and its type identifier is derived from the same
        // article's Mlfb.
        deviceItem.PositionNumber = CentralRackNumber;

        return deviceItem;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var scalanceWDevice = GetScalanceWDevice(device);
        if (null == scalanceWDevice)
        {
            return Array.Empty<IDeviceItem>();
        }

        var rackItem = CreateRackItem(scalanceWDevice);
        var moduleItem = CreateModuleItem(device, scalanceWDevice);
        // Accessories attach to the module item and the module goes into the rack, so the result
        // is one rack containing one module.
        AddAccessories(device, scalanceWDevice, moduleItem);

        rackItem.AddElement(moduleItem);

        return rackItem.Yield();
    }

    private Article? GetScalanceWDevice(Device device)
    {
        // Only the first matching article counts, and any later ScalanceW articles on the device
        // are ignored.
        return SolutionGraph.GetArticles(device).FirstOrDefault(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "ScalanceW"));
    }
}
