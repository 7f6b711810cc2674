// Missing from the first commit: V100's S71500 converter (V100's import names it), written from V110's against the APC 1.0 model.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;
using DevicePropertiesHelper = Cyravex.Base.Prism.SelectionTool.Commands.Helpers.DevicePropertiesHelper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

/// <summary>
/// Imports an S7-1500 device on top of the default converter, adding HR-device handling and
/// order-number mapping. ConvertDevice runs the base conversion and then sets the HR property on
/// the device factory. AddRackWithItems lets the base plug the racks and then, for an HR device,
/// links an empty rack to a populated one as redundancy partners. CreateAndPlugDeviceItems maps
/// each module's order number to its selection-tool bundle before creating its article, and turns
/// sub-items into accessories of that module.
/// </summary>
internal class S71500DeviceImportConverter : DefaultDeviceImportConverter
{
    public S71500DeviceImportConverter(ISolutionGraph? localSolutionGraph, IProductService? productService,
        IFailsafeService? failsafeService, IAccessoryTypeService? accessoryTypeService,
        IDeviceFactoryService? deviceFactoryService, IAutomationProject? automationProject, string? deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
            automationProject, deviceTypeId)
    {
    }


    public override void ConvertDevice(IDevice? automationDevice, Project? tstProject)
    {
        base.ConvertDevice(automationDevice, tstProject);

        if (automationDevice.IsHrDevice())
        {
            DevicePropertiesHelper.SetHrProperty(DeviceFactory);
        }
    }

    protected override void AddRackWithItems(IDevice? automationDevice, Device? tstDevice)
    {
        // The base has to plug modules first, since the racks below are told apart by whether they
        // hold plugged modules.
        base.AddRackWithItems(automationDevice, tstDevice);

        if (automationDevice.IsHrDevice())
        {
            var rackList = tstDevice?.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();

            // The first rack without modules receives accessories and the first with modules holds
            // the signal board; the partner connection is made only when both exist.
            var rackForAccessories = rackList?.FirstOrDefault(rack => !rack.GetPluggedModules(LocalSolutionGraph).Any());
            var rackWithSignalBoard = rackList?.FirstOrDefault(rack => rack.GetPluggedModules(LocalSolutionGraph).Any());

            if (null != rackForAccessories && null != rackWithSignalBoard)
            {
                var connection = new Connection
                {
                    ConnectionType = "RedundancyPartner"
                };
                LocalSolutionGraph?.Add(connection, rackWithSignalBoard, rackForAccessories);
            }
        }
    }

    protected override void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem>? deviceItems, Device? device, Rack rack)
    {
        foreach (var deviceItem in deviceItems)
        {
            var deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            // Mapping happens before the article is created, so the article carries the
            // selection-tool bundle number.
            deviceItemArticle = ReplaceCpuBundles(deviceItemArticle);

            // The device item's position number is used directly as the slot name, with no shift.
            var unpluggedDeviceItem = CreateArticle(rack, deviceItem.PositionNumber.ToString(), deviceItem, deviceItemArticle.Mlfb);

            var deviceItemInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, unpluggedDeviceItem);

            // Child device items become accessories of the created module rather than modules in
            // the rack.
            var subItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();

            if (subItems.Any())
            {
                CreateAndPlugAccessoryItems(subItems, unpluggedDeviceItem);
            }
        }
    }

    /// <summary>
    /// Overwrites the order number on the given article instance and returns that same instance.
    /// </summary>
    private Article ReplaceCpuBundles(Article? article)
    {
        article.Mlfb = BundleDefinition.MapTiaPortalToTst(article.Mlfb);
        return article;
    }
}
