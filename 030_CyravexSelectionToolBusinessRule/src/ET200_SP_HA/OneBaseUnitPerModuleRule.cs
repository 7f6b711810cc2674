/*
 * Configures the shared one-base-unit-per-module check for ET200_SP_HA. Only modules in the
 * ET200SPModule article group count, and the check waits until all auto rules are marked done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class OneBaseUnitPerModuleRule : BaseOneBaseUnitPerModuleRule
    {
        public OneBaseUnitPerModuleRule() : base("ET200_SP_HA")
        {
        }

        protected override bool IsRelevant(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "ET200SPModule");
        }

        protected override bool IsFulfillingAdditionalWhenConditions()
        {
            return IsDone<AllAutoRulesCompletedRule>();
        }
    }
}
