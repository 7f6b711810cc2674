/*
 * Converts a device into an AutomationML device and its single rack, using the first article in
 * the device's solution graph that belongs to the "ScalanceW" article group. CreateDevice builds
 * the device, adds its property values and, when such an article exists, sets the device type
 * identifier from that article's order number. GetRackDeviceItems wraps one module item for the
 * same article, with its accessories, in a rack at position 0. Without a matching article, the
 * device keeps the factory's type identifier and no rack is exported.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class IwlanExportConverter : ExportConverterBase
{
    #region Properties

    /// <summary>
    /// Name and position of the only rack this converter produces; every exported device gets at
    /// most one rack, always numbered 0.
    /// </summary>
    private const string CentralRackName = "SCALANCE W rack";
    private const int CentralRackNumber = 0;

    #endregion

    #region Construction and destruction

    public IwlanExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    #endregion

    #region Methods

    public override IDevice CreateDevice(Cyravex.Business.SelectionTool.Model.Device device)
    {
        // Rejects a null device before any factory or attribute call uses it.
        if (null == device)
        {
            throw new AutomationMlException("Device is not set.");
        }

        var result = AutomationMlFactory.CreateDevice(device);

        AutomationMlAttributesHelper.AddDevicePropertyValues(result, device.DeviceTypeId);

        // Without a matching article the type identifier is left as the factory produced it.
        var article = GetScalanceWDevice(device);
        if (null != article)
        {
            result.TypeIdentifier = AutomationMlStructureHelper.GetAmlDeviceTypeIdentifier(article.Mlfb, ProductService);
        }

        return result;
    }

    private IDeviceItem CreateRackItem(Article article)
    {
        var result = AutomationMlFactory.CreateDeviceItem(CentralRackName);
        result.TypeIdentifier = AutomationMlStructureHelper.GetAmlRackTypeIdentifier(article.Mlfb, ProductService);
        result.TypeName = "Rail";
        result.PositionNumber = CentralRackNumber;
        return result;
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Cyravex.Business.SelectionTool.Model.Device device)
    {
        var scalanceWDevice = GetScalanceWDevice(device);

        // A device with no matching article exports no rack at all, not an empty one.
        if (null == scalanceWDevice)
        {
            return Enumerable.Empty<IDeviceItem>();
        }

        var result = CreateRackItem(scalanceWDevice);

        var moduleItem = CreateModuleItem(device, scalanceWDevice);

        AddAccessories(device, scalanceWDevice, moduleItem);

        result.AddElement(moduleItem);

        // Yield turns the single rack into the one-element sequence the override must return.
        return result.Yield();
    }

    /// <summary>
    /// If several articles qualify, the first one in the graph's order wins.
    /// </summary>
    private Article GetScalanceWDevice(Cyravex.Business.SelectionTool.Model.Device device) => SolutionGraph.GetArticles(device).FirstOrDefault(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "ScalanceW"));

    #endregion
}
