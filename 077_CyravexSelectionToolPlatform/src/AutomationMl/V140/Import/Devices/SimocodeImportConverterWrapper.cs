using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using IDevice = Cyravex.Aml.Apc.V140.Interface.IDevice;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
/// This import converter wrapper for Simocode has to be used since the AuomationML
/// representations of Simocode Pro S and Simocode Pro V are equals and can't be
/// distinguished by its InternalDeviceName.
/// The MLFB of the head module is then matched against the articles of SimocodeProV.
/// If it doesn't match, Simocode Pro S is imported.
/// </summary>
internal class SimocodeImportConverterWrapper : ImportConverterBase
{
    private readonly IFailsafeService _failsafeService;
    private readonly IDeviceFactoryService _deviceFactoryService;

    public SimocodeImportConverterWrapper(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject)
        : base(localSolutionGraph, productService, accessoryTypeService, automationProject)
    {
        _failsafeService = failsafeService;
        _deviceFactoryService = deviceFactoryService;
    }

    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        // Pro S and Pro V share one AutomationML representation, so the choice rests only on
        // whether the head module's article number matches a Pro V article; anything that fails
        // that test goes to the Pro S converter.
        if (IsProV(automationDevice))
            new SimocodeProVImportConverter(LocalSolutionGraph, ProductService, _failsafeService, AccessoryTypeService,
                _deviceFactoryService, AutomationProject).ConvertDevice(automationDevice, tstProject);
        else
            new SimocodeProSImportConverter(LocalSolutionGraph, ProductService, _failsafeService, AccessoryTypeService,
                _deviceFactoryService, AutomationProject).ConvertDevice(automationDevice, tstProject);
    }

    /// <summary>
    /// Returns false when there is no head module, no TypeIdentifier attribute or no matching Pro V
    /// article, so every unclear case is imported as Pro S.
    /// </summary>
    private bool IsProV(IDevice device)
    {
        // Only the second level is searched, device to rack to module, and the first head module
        // found decides the variant.
        var headModule = device.Elements
            .SelectMany(r => r.Elements)
            .FirstOrDefault(IsHeadModule);

        if (headModule == null)
        {
            return false;
        }

        // The TypeIdentifier is reformatted into the product tool's article-number format before
        // it is matched.
        var mlfb = GetMlfbWithWildcards(headModule);
        
        if (mlfb == null)
        {
            return false;
        }

        var proVMlfbs = ProductService.GetArticlesForDeviceType("SimocodeProV");

        return GetMatchingMlfb(mlfb, proVMlfbs) != null;
    }

    private static string? GetMlfbWithWildcards(IModelBase headModule)
    {
        // The first attribute named TypeIdentifier wins; any later one is ignored.
        foreach (var attribute in headModule.Attributes)
        {
            if (attribute.Name == "TypeIdentifier")
            {
                return TstStructureHelper.GetTstFormattedMlfb(attribute.Value as string);
            }
        }

        return null;
    }

    /// <summary>
    /// Check if module is HeadModel
    /// </summary>
    private static bool IsHeadModule(IModelBase module)
    {
        // Calling ToString on a null attribute value throws here rather than returning false.
        return module.Attributes.Any(a => a.Name == "DeviceItemType" && a.Value.ToString() == "HeadModule");
    }
}
