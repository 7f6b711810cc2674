/*
 * Adds an info violation to an ET200_SP device when at least one module from the
 * TechnologyModuleCharging article group is plugged in its racks.
 */
using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class TechnologyModuleChargingPluggedRule : BaseDeviceRuleEt200Sp
    {
        public TechnologyModuleChargingPluggedRule()
        {
            RuleType = RuleTypes.Info;
        }


        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // Only whether the list is empty is used, so one violation is added however many
            // modules match.
            var pluggedModuleMlfbs = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, ArticleGroupNames.TechnologyModuleCharging, deviceGraph, ProductService).ToList();
            var pluggedModule = pluggedModuleMlfbs.Any();

            if (!pluggedModule) return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }


        public override bool When()
        {
            if (!base.When()) return false;

            // MarkAsDone is called whenever base.When passes, before the device filter runs and
            // whatever its result.
            this.MarkAsDone<TechnologyModuleChargingPluggedRule>();

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
