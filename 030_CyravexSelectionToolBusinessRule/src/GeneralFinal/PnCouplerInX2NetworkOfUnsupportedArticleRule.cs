/*
 * Flags redundant devices with a CPU that cannot take an article of the "PnPnCoupler" group on X2
 * but still reaches one over X2. The base class does the walking and reporting; this class only
 * supplies the CPU filter, the coupler test and its done marker.
 */
using Cyravex.Business.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class PnCouplerInX2NetworkOfUnsupportedArticleRule : RedundantDeviceHasArticleConnectedToX2RuleBase
    {
        protected override bool IsRelevantArticleInRedundantDevice(IArticle article)
        {
            // Only CPUs are relevant, and only those whose property check below says they lack
            // support.
            return IsCpu(article) && !SupportsPnCouplerInX2Network(article);
        }

        protected override bool ViolatesRuleWhenConnected(IArticle article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "PnPnCoupler");
        }

        protected override void MarkRuleAsDone()
        {
            MarkAsDone<PnCouplerInX2NetworkOfUnsupportedArticleRule>();
        }

        private bool SupportsPnCouplerInX2Network(IArticle article)
        {
            // Support means the property, read as a bool, is falsy. A CPU is relevant only when
            // that value is not falsy.
            return ProductService.GetArticlePropertyValue(article.Mlfb, "DoesNotSupportPnPnCouplerOnX2").AsBool().IsFalsy();
        }
    }
}
