/*
 * Imports device items into a rack, reusing the default converter and changing only how item
 * positions become slot names. Slot offsets depend on whether a head module with a nonzero
 * position was met earlier in the item sequence, so the order of items matters. Child items of
 * each module are imported as its accessories.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class Et200MDeviceImportConverter : DefaultDeviceImportConverter
{
    public Et200MDeviceImportConverter(ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId)
        : base(
            localSolutionGraph,
            productService,
            failsafeService,
            accessoryTypeService,
            deviceFactoryService,
            automationProject,
            deviceTypeId)
    {
    }

    protected override void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // Stays 0 until a head module with article data is met. Items enumerated before it are
        // offset as if no head module had been seen.
        int headStartToCalcSlotPosition = 0;
        foreach (var deviceItem in deviceItems)
        {
            var articleInformation = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (null == articleInformation)
            {
                continue;
            }

            var isHeadModuleItem = TstStructureHelper.IsHeadModule(deviceItem);

            if (isHeadModuleItem)
            {
                headStartToCalcSlotPosition = deviceItem.PositionNumber;
            }

            // Traced: a head module at position 0 gives slot 2, and a module at position 1 then
            // gives slot 4. A head module at position 2 sets the start to 2, so later items keep
            // their positions.
            var slotPosition = GetSlotPostion(deviceItem, isHeadModuleItem, headStartToCalcSlotPosition);

            var tstModule = CreateArticle(rack,
                slotPosition.ToString(),
                deviceItem,
                articleInformation.Mlfb);

            var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
            BuildNetworkInterfacesAndPorts(device, interfaces, tstModule);

            var accessories = deviceItem.Elements.OfType<IDeviceItem>()
                .ToList();

            if (accessories.Any())
            {
                CreateAndPlugAccessoryItems(accessories, tstModule);
            }
        }
    }

    /// <summary>
    /// A start of 0 shifts the head module by 2 and any other item by 3. Any other start leaves the
    /// position unchanged.
    /// </summary>
    private int GetSlotPostion(IDeviceItem deviceItem, bool isImArticle, int imStart)
    {
        if (imStart == 0)
        {
            return isImArticle
                ? deviceItem.PositionNumber + 2
                : deviceItem.PositionNumber + 3;
        }

        return deviceItem.PositionNumber;
    }
}
