using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

/// <summary>
/// The helper for the rule for failsafe modules missing the power module electronics.
/// This helper class can be replaced once the rule has been migrated to a new rule
/// type.
/// </summary>
internal class ModuleNotFittingForPmeFRuleHelper
{
    private readonly IProductService _productService;

    /// <summary>
    /// Initializes a new instance of the <see cref="ModuleNotFittingForPmeFRuleHelper"/> class.
    /// </summary>
    /// <param name="productService">The product services to use for looking up article properties.</param>
    public ModuleNotFittingForPmeFRuleHelper(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Checks for not supported modules for PME or Failsafe.
    /// </summary>
    /// <param name="deviceGraph">The device graph.</param>
    /// <param name="device">The device.</param>
    /// <param name="loadGroups">The load groups.</param>
    public List<Module>? CheckForNotSupportedModulesForPmeOrFailsafe(ISolutionGraph deviceGraph, Device device,
        List<LoadGroupAccessory> loadGroups)
    {
        // Returns null when the device is null or no failsafe power module is plugged. Otherwise
        // it returns a possibly empty list holding at most one unsupported module per failsafe
        // power module's load group.
        var notSupportedModules = new List<Module>();

        if (device is null)
            return null;

        var articleGroups = new List<string>
        {
            "PowermoduleElectronic"
        };

        var acModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device,
                articleGroups, deviceGraph, _productService, true);

        var failsafeModules = acModules.Where(module =>
            _productService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool()).ToList();
        if (!failsafeModules.Any())
            return null;

        foreach (var pM in failsafeModules)
        {
            var loadGroup = loadGroups.FirstOrDefault(lg => lg.Modules.Contains(pM));
            // A failsafe power module that belongs to no load group is not checked.
            if (loadGroup == null)
                continue;

            var modulesNotSuporte = loadGroup.Modules.Where(mod =>
                !_productService.IsMemberOfArticleGroup(mod.Mlfb, "SupportsPmeFInfeed")).ToList();

            var allAlModules = _productService.GetArticlesForDeviceType("ET200_AL").ToList();
            var pluggedAlModules = new List<Module>();

            modulesNotSuporte.ForEach(module =>
            {
                if (allAlModules.Contains(module.Mlfb)) pluggedAlModules.Add(module);
            });

            // Modules that are articles of the ET200_AL device type are exempt from the failsafe
            // infeed support requirement.
            modulesNotSuporte.RemoveAll(pluggedAlModules.Contains);

            if (modulesNotSuporte.Count != 0)
            {
                notSupportedModules.Add(modulesNotSuporte.FirstOrDefault());
            }
        }
        return notSupportedModules;
    }
}
