/*
 * Imports device items from the first element of the device into the first unplugged rack of the
 * target device. Before plugging, the item list is searched for a CPU. Whether that CPU is an IM
 * CPU decides how item positions map to slot names. Each item with article data becomes an article
 * with its network interfaces and ports, and items without article data are skipped.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

using Cyravex.Business.SelectionTool.Specific.IoSystems;

/// <summary>
///     Converter which only takes one rack as articles any other racks and articles ar treated as accessory articles
/// </summary>
/// <param name="localSolutionGraph"></param>
/// <param name="productService"></param>
/// <param name="failsafeService"></param>
/// <param name="accessoryTypeService"></param>
/// <param name="deviceFactoryService"></param>
/// <param name="automationProject"></param>
/// <param name="deviceTypeId"></param>
internal class Et200ProDeviceImportConverter(
    ISolutionGraph localSolutionGraph,
    IProductService productService,
    IFailsafeService failsafeService,
    IAccessoryTypeService accessoryTypeService,
    IDeviceFactoryService deviceFactoryService,
    IAutomationProject automationProject,
    string deviceTypeId)
    : DeviceImportConverterBase(localSolutionGraph,
        productService,
        failsafeService,
        accessoryTypeService,
        deviceFactoryService,
        automationProject,
        deviceTypeId)
{
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // The first element is used as the rack item without a type check. A device with no
        // elements, or with no unplugged rack, imports nothing.
        var rackItem = automationDevice.Elements.FirstOrDefault();

        if (null == rackItem)
        {
            return;
        }

        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph)
            .FirstOrDefault();

        if (null == rack)
        {
            return;
        }

        var deviceItems = rackItem.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // The items are enumerated twice, once in the CPU search and once to plug them, so a
        // sequence that is not a list is materialised first.
        IList<IDeviceItem> deviceItemList = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();

        var cpuDeviceItem = GetCpuDeviceItem(deviceItemList);
        var containsCpu = null != cpuDeviceItem;
        // The CPU result, which may be null, is passed on as it is. The position mapping only uses
        // it together with containsCpu.
        var isImCpu = IsImCpuDeviceItem(cpuDeviceItem);

        foreach (var deviceItem in deviceItemList)
        {
            var articleInformation = TstStructureHelper.GetDeviceItemArticle(deviceItem);

            if (null == articleInformation)
            {
                continue;
            }

            // The same CPU flags apply to every item, so one CPU anywhere in the list shifts the
            // positions of all items.
            var slotPosition = GetCorrectSlotPosition(deviceItem.PositionNumber, containsCpu, isImCpu);

            var tstModule = CreateArticle(rack,
                slotPosition,
                deviceItem,
                articleInformation.Mlfb);

            var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
            BuildNetworkInterfacesAndPorts(device, interfaces, tstModule);
        }
    }

    /// <summary>
    /// Maps an item position to a slot name. Traced: with an IM CPU, position 2 becomes slot 0, 5
    /// becomes 2 and 8 becomes 5, while 0, 1, 3 and 4 stay. With another CPU only position 1 moves,
    /// to slot 0. Without a CPU every position stays.
    /// </summary>
    private static string GetCorrectSlotPosition(int position, bool containsCpu, bool isImCpu)
    {
        // et200pro has a idiosyncratic design where the first slotposition is not included if the cpu is an im cpu 
        if (containsCpu && isImCpu)
        {
            return position switch
            {
                2 => TstStructureHelper.GetPreZeroFilledSlotName(0),
                >= 5 => TstStructureHelper.GetPreZeroFilledSlotName(position - 3),
                _ => TstStructureHelper.GetPreZeroFilledSlotName(position)
            };
        }

        if (containsCpu && position == 1)
        {
            return TstStructureHelper.GetPreZeroFilledSlotName(0);
        }

        return TstStructureHelper.GetPreZeroFilledSlotName(position);
    }

    /// <summary>
    /// Returns the first item that the base class accepts as a CPU, or null if there is none.
    /// </summary>
    private static IDeviceItem? GetCpuDeviceItem(IEnumerable<IDeviceItem> deviceItems)
        => deviceItems.FirstOrDefault(IsCpuDeviceItem);
}
