/*
 * Raises an "Error" on a device with Ex modules when a non-Ex load group follows an Ex load group.
 * Load groups placed before the first Ex group are allowed. After recording the violation, the
 * device is retracted from the fact store.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseOnlyExLoadGroupsAfterExLoadGroupRule : PureBaseDeviceRule
{
    protected BaseOnlyExLoadGroupsAfterExLoadGroupRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(Device device)
    {
        // Handling of load groups
        var exModulesHelper = new ExModulesHelper(SolutionGraph, ProductService);
        if (!exModulesHelper.HasExModules(device))
            return;

        var loadGroups = exModulesHelper.GetLoadGroups(device).ToList();
        // SkipWhile drops the leading non-Ex groups, and every remaining group must be Ex. For
        // example, [non-Ex, Ex, Ex] passes, and [Ex, non-Ex] fails. With no Ex group, the sequence
        // is empty, so All is true and the device passes.
        if (loadGroups.SkipWhile(loadGroup => !exModulesHelper.IsExLoadGroup(loadGroup)).All(exModulesHelper.IsExLoadGroup))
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
}
