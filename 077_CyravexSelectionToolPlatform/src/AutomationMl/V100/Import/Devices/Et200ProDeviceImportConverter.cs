/*
 * Imports an ET200Pro station from an AutomationML device. AddRackWithItems takes the first AML
 * element and the first unplugged rack of the target device. CreateAndPlugDeviceItems then looks
 * for a CPU among the items once. Whether a CPU exists, and whether it is an IM CPU, decide how
 * each item's position maps to a slot name before its article and network interfaces are created.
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
/// Handles specific adaptions when reading ET200Pro.
/// </summary>
internal class Et200ProDeviceImportConverter : DeviceImportConverterBase
{
    public Et200ProDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var module = automationDevice.Elements.FirstOrDefault();
        if (module == null)
        {
            return; // Must not happen
        }

        var rack = tstDevice.GetArticlesUnplugged<Rack>(LocalSolutionGraph).FirstOrDefault();
        if (null == rack)
        {
            return;
        }

        var deviceItems = module.Elements.OfType<IDeviceItem>();
        CreateAndPlugDeviceItems(deviceItems, tstDevice, rack);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
    {
        // The items are enumerated twice, once to find the CPU and once in the loop, so they are
        // materialised unless they already form a list.
        IList<IDeviceItem> deviceItemList = deviceItems as IList<IDeviceItem> ?? deviceItems.ToList();
        IDeviceItem cpuDeviceItem = GetCpuDeviceItem(deviceItemList);
        var hasCpu = cpuDeviceItem != null;
        var isImCpu = IsImCpuDeviceItem(cpuDeviceItem);
        foreach (IDeviceItem deviceItem in deviceItemList)
        {
            var deviceItemArticle = deviceItem.GetDeviceItemArticle();
            if (null == deviceItemArticle)
            {
                continue;
            }

            var slotPosition = GetCorrectSlotPosition(deviceItem.PositionNumber, hasCpu, isImCpu);

            var article = CreateArticle(rack, slotPosition, deviceItem, deviceItemArticle.Mlfb);

            var interfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, interfaces, article);
        }
    }

    private static string GetCorrectSlotPosition(int position, bool containsCpu, bool isImCpu)
    {
        // With an IM CPU, position 2 becomes slot 0 and position 5 becomes slot 2, while positions
        // matching neither check, such as 3 or 4, fall through unchanged. With another CPU only
        // position 1 moves, to slot 0. Without a CPU every position is kept.
        if (containsCpu && isImCpu)
        {
            if (position == 2)
            {
                return TstStructureHelper.GetPreZeroFilledSlotName(0);
            }
            else if (position >= 5)
            {
                return TstStructureHelper.GetPreZeroFilledSlotName(position - 3);
            }
        }
        else if (containsCpu)
        {
            if (position == 1)
            {
                return TstStructureHelper.GetPreZeroFilledSlotName(0);
            }
            return TstStructureHelper.GetPreZeroFilledSlotName(position);
        }
        return TstStructureHelper.GetPreZeroFilledSlotName(position);
    }

    /// <summary>
    /// Returns the first item the base class classifies as a CPU, or null when there is none.
    /// </summary>
    private static IDeviceItem? GetCpuDeviceItem(IEnumerable<IDeviceItem> deviceItems)
    {
        return deviceItems.FirstOrDefault(IsCpuDeviceItem);
    }
}
