/*
 * Supplies device-property rules for devices whose DeviceTypeId is "SinumerikMc". Every property
 * except CncSoftwareVersion may change freely, and that one is decided by the popup service.
 * Prices are always shown. Main-article lookup is handed to a DefaultDevicePropertiesStrategy
 * built from the same product service.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software;

internal class SinumerikStrategy : DevicePropertiesStrategy
{
    /// <summary>
    /// Built in the constructor from the injected product service, so GetMainArticle reuses the
    /// default lookup unchanged.
    /// </summary>
    private readonly DefaultDevicePropertiesStrategy _default;
    private readonly ISinumerikPopupService _popupService;

    public SinumerikStrategy(IProductService productService, ISinumerikPopupService popupService)
    {
        _popupService = popupService;
        _default = new DefaultDevicePropertiesStrategy(productService);
    }

    public override bool CanChangeProperty(Device device, string key, string newValue)
    {
        // Only the CNC software version is gated; any other key, including unknown ones, is
        // accepted without asking.
        if (key != "CncSoftwareVersion")
        {
            return true;
        }

        // The popup service alone decides, so a false answer here rejects the change.
        return _popupService.CanChangeCncSoftware();
    }

    public override bool DisplayPrices(ISolutionGraph graph, Device device)
    {
        return true;
    }

    public override Article GetMainArticle(ISolutionGraph graph, Device device)
    {
        return _default.GetMainArticle(graph, device);
    }

    public override bool IsSuitableFor(Device device)
    {
        return device.DeviceTypeId == "SinumerikMc";
    }
}
