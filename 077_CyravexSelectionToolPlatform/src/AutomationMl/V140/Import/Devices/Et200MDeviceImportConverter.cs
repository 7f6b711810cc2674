/*
 * Changes only how items are placed. Position numbers are shifted to slot numbers until a head
 * module with a nonzero position has been seen. Each item with a resolvable article becomes a
 * module with network interfaces and ports, and its sub-items become accessories. No default
 * accessories are added when a module has no sub-items.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
///     Converter class for ET200 M device import.
/// </summary>
internal class Et200MDeviceImportConverter : DefaultDeviceImportConverter
{
    public Et200MDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        var imStart = 0; //first slot to plug an IM or submodule
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            Article artilce = deviceItem.GetDeviceItemArticle();

            if (null == artilce)
            {
                continue;
            }

            // A head module sets imStart to its own position; a later head module overwrites it.
            var isImArticle = deviceItem.IsHeadModule();
            if (isImArticle)
            {
                imStart = deviceItem.PositionNumber;
            }

            int slotPosition = GetSlotPostion(deviceItem, isImArticle, imStart);
            Article newItem = CreateArticle(rack, slotPosition.ToString(), deviceItem, artilce.Mlfb);

            IEnumerable<ICommunicationInterface> deviceInterfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, deviceInterfaces, newItem);

            var deviceItemSubItems = deviceItem.Elements.OfType<IDeviceItem>()
                .ToList();

            if (deviceItemSubItems.Any())
            {
                CreateAndPlugAccessoryItems(deviceItemSubItems, newItem);
            }
        }
    }

    /// <summary>
    /// While imStart is 0, an interface module moves up by 2 and any other item by 3: an IM at
    /// position 0 goes to slot 2, and a module at position 1 then goes to slot 4. Once imStart is
    /// nonzero, positions are used unchanged.
    /// </summary>
    private int GetSlotPostion(IDeviceItem deviceItem, bool isImArticle, int imStart)
    {
        if (imStart == 0)
        {
            if (!isImArticle)
            {
                return deviceItem.PositionNumber + 3;
            }

            return deviceItem.PositionNumber + 2;
        }

        return deviceItem.PositionNumber;
    }
}
