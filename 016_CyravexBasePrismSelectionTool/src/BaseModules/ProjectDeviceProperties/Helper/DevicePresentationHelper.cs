/*
 * Chooses the resource key used to present a device. The key is the main article's Mlfb when a
 * usable article exists, else an Mlfb mapped from the IPC device type, else the device type id.
 * Two static lists keep certain device types out of the main-article lookup.
 */
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceFamilies;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Helper;

public class DevicePresentationHelper
{
    /// <summary>
    /// Device types that skip the strategy lookup for a main article.
    /// </summary>
    private static readonly IEnumerable<string> DeviceTypesWithoutMasterArticle = DeviceTypes.Controller.All
        .Concat(DeviceTypes.IoSystems.All)
        .Concat(DeviceTypes.Ipc.All)
        .Append("InfeedSystem3RV29")
        .Append("SimocodeProV")
        .Append("SimocodeProS")
        .Append("SimocodeMCP");

    private static readonly IEnumerable<string> SoftwaresWithDefaultImage =
        ["STEP7V5", "STEP7V18", "STEP7V18_Combo", "RuntimeOptionsCPU", "RuntimeOptions", "SimaticNetSoftware", "WinCCflexible2008", "WinCCV18", "WinCCV80", "WinCCV81"];

    private readonly IProductService _productService;
    private readonly IDevicePropertiesStrategyRepository _selectionStrategyRepository;
    private readonly ISolutionGraph _solutionGraph;

    public DevicePresentationHelper(ISolutionGraph solutionGraph, IProductService productService, IDevicePropertiesStrategyRepository selectionStrategyRepository)
    {
        _solutionGraph = solutionGraph;
        _productService = productService;
        _selectionStrategyRepository = selectionStrategyRepository;
    }

    public string GetResourceKey(Device device)
    {
        // Example: a device type in neither list asks its strategy for a main article. If that
        // article's Type is "Rack" and the device is not a switch, the article is rejected, and
        // the key falls through to the IPC check.
        if (!DeviceTypesWithoutMasterArticle.Contains(device.DeviceTypeId) && !SoftwaresWithDefaultImage.Contains(device.DeviceTypeId))
        {
            var selectionStrategy = _selectionStrategyRepository.For(device);
            var mainArticle = selectionStrategy.GetMainArticle(_solutionGraph, device);
            if (UseInitialArticle(device, mainArticle))
            {
                return mainArticle.Mlfb;
            }
        }

        if (IsIpcDeviceFamily(device))
        {
            // Whatever the product service returns becomes the key. The device type id is used
            // only for devices outside the IPC families.
            var mlfb = _productService.GetMlfbByIpcDeviceType(device.DeviceTypeId);

            return mlfb;
        }

        return device.DeviceTypeId;
    }

    public bool IsIpcDeviceFamily(Device device)
    {
        // True when the family name of the device type is one of the IPC sub-family names. An
        // unknown family gives a null name, which is then searched for in that list.
        return IpcSubDeviceFamilies.GetAll().Contains(_productService.GetDeviceFamily(device.DeviceTypeId)?.Name);
    }

    public bool IsOtherDevice(Device device)
    {
        return device != null && device.DeviceTypeId == "OtherDevice";
    }

    private static bool UseInitialArticle(Device device, Article article)
    {
        return article != null && (article.Type != "Rack" || IsSwitch(device));
    }

    private static bool IsSwitch(Device device)
    {
        var switches = DeviceTypes.IndustrialCommunication.GetSwitches();
        return switches.Contains(device.DeviceTypeId);
    }
}
