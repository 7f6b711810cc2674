/*
 * Imports an S7-1500 device on top of the default converter. First, accessory items directly under
 * the automation device are created as articles and removed from that device, so the base rack
 * handling sees only rack content. For HR devices, a RedundancyPartner connection is then added
 * between a rack with no plugged modules and a rack with plugged modules. ConvertDevice sets the
 * HR property after the base conversion. Each module's MLFB is mapped through the CPU bundle
 * definition before the module is created, and every direct child item of the module is handled as
 * one of its accessories.
 */
using DevicePropertiesHelper = Cyravex.Base.Prism.SelectionTool.Commands.Helpers.DevicePropertiesHelper;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

#region Summary

/// <summary>
/// Converter for a device of type S7-1500
/// </summary>

#endregion

internal class S71500DeviceImportConverter(
    ISolutionGraph localSolutionGraph,
    IProductService productService,
    IFailsafeService failsafeService,
    IAccessoryTypeService accessoryTypeService,
    IDeviceFactoryService deviceFactoryService,
    IAutomationProject automationProject,
    string deviceTypeId)
    : DefaultDeviceImportConverter(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
{
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // This must run before the base call, because the base would otherwise process these
        // accessories as rack items.
        var accessories = CreateAccessoriesUnassignedToRack(automationDevice);

        // remove accessories from automation device, it is necessary as they are the only modules that are not directly contained by a rack item
        automationDevice.RemoveElements(accessories);

        base.AddRackWithItems(automationDevice, tstDevice);

        if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            var tstRacks = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).ToList();
            // Each rack is the first match of its kind. If either kind is absent, no redundancy
            // connection is created.
            var firstDeviceRack = tstRacks.FirstOrDefault(rack => !rack.GetPluggedModules(LocalSolutionGraph).Any());
            var secondDeviceRack = tstRacks.FirstOrDefault(rack => rack.GetPluggedModules(LocalSolutionGraph).Any());

            if (firstDeviceRack != null && secondDeviceRack != null)
            {
                // add redundant partner connection
                var connection = new Connection { ConnectionType = "RedundancyPartner" };
                // The rack with modules is passed before the empty rack.
                ConnectionHelper.Add(LocalSolutionGraph, connection, secondDeviceRack, firstDeviceRack);
            }
        }
    }
        
    private IEnumerable<IDeviceItem> CreateAccessoriesUnassignedToRack(IDevice automationDevice)
    {
        // Only direct children of the device whose DeviceItemType is exactly "Accessory" are
        // collected. The list is materialized so the caller can remove the same items afterwards.
        var accessories = automationDevice.Elements.OfType<IDeviceItem>().Where(p => p.DeviceItemType == "Accessory")
            .ToList();
        foreach (var accessory in accessories)
        {
            var article = accessory.GetDeviceItemArticle();
            if (null == article)
                continue;
            // This overload takes no rack, so the accessory article is not placed in any rack
            // slot.
            CreateArticle(accessory, article.Mlfb);
        }

        return accessories;
    }
        
    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        // The HR property is set only after the whole base conversion has finished.
        base.ConvertDevice(automationDevice, tstProject);
            
        // set HR property for HR devices
        if (AutomationMlStructureHelper.IsHrDevice(automationDevice)) 
            DevicePropertiesHelper.SetHrProperty(DeviceFactory);
    }

    protected override void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        foreach (var deviceItem in deviceItems)
        {
            var article = deviceItem.GetDeviceItemArticle();
            if (null == article)
                continue;
            
            // The mapping mutates the article's Mlfb in place and returns the same instance.
            article = ReplaceCpuBundles(article);
            
            var module = CreateArticle(rack, deviceItem.PositionNumber.ToString(), deviceItem, article.Mlfb);
            var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, module);

            var accessories = deviceItem.Elements.OfType<IDeviceItem>().ToList();
            // Every direct child device item is passed on as an accessory of the module, whatever
            // its type.
            if (accessories.Any())
                CreateAndPlugAccessoryItems(accessories, module);
        }
    }

    private Article ReplaceCpuBundles(Article article)
    {
        article.Mlfb = BundleDefinition.MapTiaPortalToTst(article.Mlfb);
        return article;
    }
}
