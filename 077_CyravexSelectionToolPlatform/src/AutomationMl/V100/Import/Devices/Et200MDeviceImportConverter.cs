/*
 * Imports an ET200M station by overriding the default converter's item loop so that AML position
 * numbers are shifted into rack slot names. Items are processed in order, and the position of the
 * most recent head module is remembered to decide whether later positions are shifted. Each item
 * with an article gets its network interfaces and, when it has nested device items, accessory
 * articles.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

/// <summary>
/// Handles specific adaptions when reading ET200M.
/// </summary>
internal class Et200MDeviceImportConverter : DefaultDeviceImportConverter
{
    public Et200MDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // Stays 0 until a head module at a nonzero position is seen; while it is 0, GetSlotPostion
        // shifts positions.
        int imStart = 0;
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            var deviceItemArticle = deviceItem.GetDeviceItemArticle();
            if (null == deviceItemArticle)
            {
                continue;
            }

            bool isImArticle = deviceItem.IsHeadModule();
            if (isImArticle)
            {
                // This is set before GetSlotPostion is called, so for the head module itself
                // imStart equals its own position.
                imStart = deviceItem.PositionNumber;
            }

            var slotPosition = GetSlotPostion(deviceItem, isImArticle, imStart);

            var article = CreateArticle(rack, slotPosition.ToString(), deviceItem, deviceItemArticle.Mlfb);
            var interfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, interfaces, article);
            var  elements = deviceItem.Elements.OfType<IDeviceItem>().ToList();
            if (elements.Any())
            {
                CreateAndPlugAccessoryItems(elements, article);
            }
        }
    }

    /// <summary>
    /// Example: a head module at position 0 leaves imStart at 0 and lands in slot 2, and a
    /// following item at position 1 lands in slot 4. A head module at position 2 sets imStart to 2,
    /// so it and every later item keep their position.
    /// </summary>
    private int GetSlotPostion(IDeviceItem deviceItem, bool isImArticle, int imStart)
    {
        // Lowest position needs to be correct
        if (imStart == 0)
        {
            // First module is no head module
            if (!isImArticle)
            {
                return deviceItem.PositionNumber + 3;
            }

            // First module is head module
            return deviceItem.PositionNumber + 2;
        }

        return deviceItem.PositionNumber;
    }
}
