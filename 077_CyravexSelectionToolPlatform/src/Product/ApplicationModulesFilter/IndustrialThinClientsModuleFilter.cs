/*
 * Restricts the PanelControlConfigurator module for Industrial Thin Client items to PRO variants
 * with an IP65 front rating. Both overloads let every other module and every non-ITC item pass.
 * The article-number path checks ITC membership through the product service. The device path takes
 * the first Module article from the solution graph and applies the same PRO/IP65 test to its
 * article number.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter;

internal class IndustrialThinClientsModuleFilter : IApplicationModuleFilter
{
    private readonly IProductService _productService;
    private readonly ISolutionGraph _graph;

    public IndustrialThinClientsModuleFilter(IProductService productService, ISolutionGraph graph)
    {
        _productService = productService;
        _graph = graph;
    }

    public bool IsAllowed(string module, string forMlfb)
    {
        if (module != "PanelControlConfigurator" || !IsItcDeviceType(forMlfb)) { return true; }
        return IsProAndIp65Rated(forMlfb);
    }

    private bool IsProAndIp65Rated(string mlfb)
    {
        const string moduleNameItcBasicDevice = @"PRO";
        const string moduleTechnicalValuesSafetyClassIp65 = @"IP65";

        var moduleName = _productService.GetArticleText(mlfb, System.Globalization.CultureInfo.CurrentCulture, "IndustrialThinClients");
        var moduleSafetyClassFront = _productService.GetPropertyValueById(mlfb, "SafetyClassFront");

        // Both tests are case-sensitive substring matches on the article text for the current
        // culture and on the SafetyClassFront value. A text containing PRO with a front class
        // containing IP65 passes; lacking either one fails.
        return moduleName.Contains(moduleNameItcBasicDevice) && moduleSafetyClassFront.AsString().Contains(moduleTechnicalValuesSafetyClassIp65);
    }

    public bool IsAllowed(string module, Device forDevice)
    {
        if (module != "PanelControlConfigurator" || !IsItc(forDevice)) { return true; }
        var articleModule = _graph.GetArticles(forDevice).OfType<Module>().FirstOrDefault();
        // A device with no Module among its graph articles keeps the configurator.
        return articleModule == null || IsProAndIp65Rated(articleModule.Mlfb);
    }

    private static bool IsItc(Device device) => "IndustrialThinClients".Contains(device.DeviceTypeId);

    private bool IsItcDeviceType(string mlfb)
    {
        return _productService.IsMemberOfDeviceType(mlfb, "IndustrialThinClients");
    }
}
