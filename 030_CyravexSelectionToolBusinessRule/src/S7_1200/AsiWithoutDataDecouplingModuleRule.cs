/*
 * Raises an Info-level, acknowledgeable violation on an S7_1200 device when it has fewer data
 * decoupling modules than Asi master modules that carry accessories. OnDeviceSelected narrows the
 * plugged modules step by step, and returns early whenever a stage is empty. It then counts
 * decoupling modules both as direct sub-articles of those masters and as plugged modules. The
 * shortfall goes into the violation as its involved object.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class AsiWithoutDataDecouplingModuleRule : BaseDeviceRuleS71200, IAcknowledgeableRule
{
    public AsiWithoutDataDecouplingModuleRule()
    {
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null)
            return;

        var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
        if (!modules.Any())
            return;

        var asiMasterModules = modules
            .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "AsiMaster")).ToList();
        if (!asiMasterModules.Any())
            return;

        var masterModulesWithAccessories = asiMasterModules
            .Where(asiModule => asiModule.GetAccessories(deviceGraph).Any()).ToList();
        if (!masterModulesWithAccessories.Any())
            return;

        // Counts only the masters' direct sub-articles that belong to the DataDecouplingModule
        // group.
        var accessoriesCount = masterModulesWithAccessories.SelectMany(master => master.GetSubArticlesDirect<Article>(deviceGraph))
            .Count(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "DataDecouplingModule"));

        var dataDecouplingModuleCount = modules
            .Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "DataDecouplingModule"));

        // A negative result means too few decoupling modules. For example, 3 masters with
        // accessories, 1 decoupling accessory and 1 plugged decoupling module give 1 + 1 - 3 = -2,
        // which is reported as 2.
        var dataDecouplingModulesMissingCount = accessoriesCount + dataDecouplingModuleCount - masterModulesWithAccessories.Count();
        if (dataDecouplingModulesMissingCount < 0)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { Math.Abs(dataDecouplingModulesMissingCount) }
            });
        }
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
    }
}
