/*
 * Reports at Info level, as an acknowledgeable rule, when a failsafe PowermoduleElectronic on an
 * ET200_S device supplies a load group that also holds a non-failsafe DO module or any Sil2
 * module. Failsafe power modules are those whose IsFailsafe article property is true. Each one is
 * matched to the load group whose ModuleWithSupply has the same Id. The device and graph are not
 * retracted here.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class FailsafeLevelOnlySil2Rule : BaseDeviceRuleEt200S, IAcknowledgeableRule
{
    public FailsafeLevelOnlySil2Rule()
    {
        // meta data
        RuleType = RuleTypes.Info;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // get all failsafe powermodules
        var failsafePowerModules = device.GetPluggedModulesInRacksByArticleGroups(
            new[]
            {
                ArticleGroups.PowermoduleElectronic
            }, deviceGraph, ProductService).Where(module => ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool());
        // Facts
        var loadGroupsEt200S = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).First(fac => fac.Device == device).LoadGroupsElectronicModules.ToList();

        // iterate over failsafe powermodule loadgroups
        foreach (var failsafePowerModule in failsafePowerModules)
        {
            // get the loadgroup of the powermodule
            var loadGroup = loadGroupsEt200S.FirstOrDefault(lg => lg.ModuleWithSupply.Id == failsafePowerModule.Id);
            // if there is a non-failsafe digital output or a SIL2 electronic module, there is a violation
            if (loadGroup != null)
            {
                // A DO module counts only when its IsFailsafe property is false, while any Sil2
                // module counts. For example, a load group holding only a failsafe DO raises
                // nothing.
                if (loadGroup.Modules
                    .Any(mod => (ProductService.IsMemberOfArticleGroup(mod.Mlfb, ArticleGroups.DO)
                                && !ProductService.GetArticlePropertyValue(mod.Mlfb, "IsFailsafe").AsBool())
                                || ProductService.IsMemberOfArticleGroup(mod.Mlfb, ArticleGroups.Sil2)))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Object = device,
                        Rule = this
                    });
                    // One violation per device is enough, so the search stops at the first
                    // offending load group.
                    break;
                }
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Facts
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
