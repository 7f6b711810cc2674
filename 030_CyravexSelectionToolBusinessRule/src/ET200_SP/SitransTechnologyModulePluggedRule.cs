/*
 * Adds one acknowledgeable info violation to an ET200_SP device when any module plugged in its
 * racks belongs to the TechnologyModuleFlowTransmitter article group. OnDeviceSelected walks the
 * plugged modules and uses IsSitransTechnologyModule as the test.
 */
using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.Rules;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class SitransTechnologyModulePluggedRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public SitransTechnologyModulePluggedRule()
        {
            RuleType = RuleTypes.Info;
        }


        private bool IsSitransTechnologyModule(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.TechnologyModuleFlowTransmitter);
        }

        public override bool When()
        {
            // When the base conditions fail, the device filter is never evaluated.
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(Device device)
        {
            // The rule's SolutionGraph property supplies the graph here, because this overload
            // receives only the Device.
            var articlesInRacks = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph);

            foreach (var module in articlesInRacks)
            {
                //Check if the module is a sitrans tehnology module
                bool isSitransModule = IsSitransTechnologyModule(module);
                if (isSitransModule)
                {
                    // Create a rule constraint violation
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });
                    // Returning after the first match keeps it to one violation per device, even
                    // when several such modules are plugged.
                    return;
                }
            }
        }
    }
}
