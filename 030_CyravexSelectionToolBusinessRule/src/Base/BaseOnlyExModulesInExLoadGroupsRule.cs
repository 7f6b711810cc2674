/*
 * Raises an "Error" on a device with Ex modules when any of its Ex load groups holds a module that
 * is neither an Ex module nor an Ex-compatible cover module. After one violation is recorded for
 * the device, the device is retracted from the fact store.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseOnlyExModulesInExLoadGroupsRule : PureBaseDeviceRule
{
    public BaseOnlyExModulesInExLoadGroupsRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(Device device)
    {
        // Handling of load groups
        var exModulesHelper = new ExModulesHelper(SolutionGraph, ProductService);
        if (!exModulesHelper.HasExModules(device))
            return;

        if (!exModulesHelper.GetExLoadGroups(device).Any(HasNonExModuleAndExCover))
            return;

        ConstraintViolations.Add(
            new RuleConstraintViolation
            {
                Object = device,
                Rule   = this
            }
        );

        FactLocator.Retract(device);
    }

    private bool HasNonExModuleAndExCover(LoadGroupAccessory loadGroup)
    {
        // A module passes if it belongs to either group. Only a module in neither group makes the
        // load group offending.
        return loadGroup.Modules.Any(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "ExModule")
                                               && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "ExLoadGroupCompatibleCoverModule"));
    }
}
