/*
 * Warns about ET200_SP devices where an article needing a PP switching module meets the base
 * rule's requirement check. The base rule is handed two predicates. Articles whose
 * "RequiresPpSwitchingModule" property is truthy are the relevant ones. Members of the
 * "PpSwitching" article group fulfil the requirement.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class ModulesRequireOtherPpModulesRule : Base.BaseArticleRequiresOtherArticleInSameDeviceRule
    {
        public ModulesRequireOtherPpModulesRule() : base("Warning")
        {
        }

        protected override bool DoesArticleFulfillRequirement(Article article) => IsPpModule(article);

        protected override bool IsArticleRelevant(Article article) => NeedsPpModule(article);

        /// <summary>
        /// A null article or a null Mlfb counts as not a PP module, so the product service is not
        /// queried with a null key.
        /// </summary>
        private bool IsPpModule(IArticle article) => article?.Mlfb != null && ProductService.IsMemberOfArticleGroup(article.Mlfb, "PpSwitching");

        private bool NeedsPpModule(IArticle article) => article?.Mlfb != null && ProductService.GetArticlePropertyValue(article.Mlfb, "RequiresPpSwitchingModule").IsTruthy();

        public override bool When()
        {
            if (!base.When())
                return false;
            // The rule waits until AllAutoRulesCompletedRule is done and is then limited to
            // ET200_SP devices through IterateDevices.
            return IsDone<AllAutoRulesCompletedRule>() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
