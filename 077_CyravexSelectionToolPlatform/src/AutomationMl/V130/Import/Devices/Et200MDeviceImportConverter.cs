using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;

/// <summary>
/// Class that holds methods to convert a AutoamtionDevice representing an ET200M V130 device to a Tst device
/// </summary>
internal class Et200MDeviceImportConverter : DefaultDeviceImportConverter
{
    /// <summary>
    /// Converstor for ET200M device type
    /// </summary>
    /// <param name="localSolutionGraph"> LocalSolutionGraph</param>
    /// <param name="productService"> IProductService</param>
    /// <param name="failsafeService"> IFailsafeService</param>
    /// <param name="accessoryTypeService"> IAccessoryTypeService</param>
    /// <param name="deviceFactoryService"> IDeviceFactoryService</param>
    /// <param name="automationProject"> AutomationProject</param>
    /// <param name="deviceTypeId"> DeviceTypeId of the </param>
    public Et200MDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) :
        base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// The slot number of each module depends on whether a head module has been seen earlier in the
    /// list.
    /// </summary>
    protected override void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // Stays 0 until a head module appears, so modules met before it get the shifted numbering.
        var startModuleSlot = 0;
        foreach (var deviceItem in deviceItems)
        {
            var tstArticle = deviceItem.GetDeviceItemArticle();
            if (null == tstArticle)
                continue;

            var isImArticle = deviceItem.IsHeadModule();
            // Keeps the head module position so that later items are placed at their own position
            // numbers.
            if (isImArticle)
            {
                startModuleSlot = deviceItem.PositionNumber;
            }

            var slotNumber = GetSlotPostion(deviceItem, isImArticle, startModuleSlot);

            var article = CreateArticle(rack, slotNumber.ToString(), deviceItem, tstArticle.Mlfb);

            // add network ports
            var deviceInterfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, deviceInterfaces, article);

            // add Accessory items
            // Add accessory device items after network port, from some reason
            // accessories are messing with network ports mapping if they are 
            // plugged first.
            var accessoryDeviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
            if (accessoryDeviceItems.Any())
            {
                CreateAndPlugAccessoryItems(accessoryDeviceItems, article);
            }
        }
    }

    /// <summary>
    /// Gets correct slot postion for device items
    /// </summary>
    /// <param name="deviceItem">Device item to find slot for</param>
    /// <param name="isImArticle">Is device item IM interface module</param>
    /// <param name="imStart">ID position of IM module.</param>
    /// <returns>Slot postion</returns>
    private int GetSlotPostion(IDeviceItem deviceItem, bool isImArticle, int imStart)
    {
        //frontconnector is the only object no located below rack, currently not supported in tst ET200M.
        if (imStart == 0)
        {
            // With no head module seen yet, a head module moves 2 slots up and other modules 3,
            // e.g. position 1 becomes slot 3 or 4. A head module at position 0 also leaves the
            // count at 0 for the items after it.
            return isImArticle ? deviceItem.PositionNumber + 2 : deviceItem.PositionNumber + 3;
        }
        return deviceItem.PositionNumber;
    }
}
