/*
 * Shared base for the S7_1200_G2 rules: it adds a signal-module test, and its When holds every
 * subclass that calls base.When back until the all-auto-rules-completed fact exists.
 */
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class BaseDeviceRuleS71200G2 : BaseDeviceRule
    {
        /// <summary>
        /// True only when at least one of the module's article groups is a signal-module group and
        /// the module is in none of the Cpu, Communicationboard or Signalboard groups.
        /// </summary>
        public bool IsSignalModule(Module module)
        {
            return ProductService.GetArticleGroupNames(module.Mlfb).Intersect(ArticleProperties.Values.ArticleGroup.SignalModules).Any()
            && !ProductService.IsMemberOfArticleGroup(module.Mlfb, groupName: "Cpu")
            && !ProductService.IsMemberOfArticleGroup(module.Mlfb, groupName: "Communicationboard")
            && !ProductService.IsMemberOfArticleGroup(module.Mlfb, groupName: "Signalboard");
        }


        public override bool When()
        {
            return base.When() && FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any();
        }
    }
}
