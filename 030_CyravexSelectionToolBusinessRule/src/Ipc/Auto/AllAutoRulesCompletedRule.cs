/*
 * Gates the end of the automatic IPC pass. When succeeds only once each of the six listed auto
 * rules has finished. Then publishes a passed fact for this rule so that later rules can resolve
 * it.
 */
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }


        public override void Then()
        {
            base.Then();

            // The fact is keyed by this rule's own type and is inserted only when Then runs.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // ArticleMlfbChangedAutoRule and SetOrderPropertyAutoRule are checked through a
            // resolved IRulePassedFact, and the other four through IsDone. Any single missing one
            // makes When return false.
            if (FactLocator.Resolve<IRulePassedFact<ArticleMlfbChangedAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (!this.IsDone<SetRackInfosAutoRule>())
            {
                return false;
            }

            if (!this.IsDone<SetKp12ModuleAutoRule>())
            {
                return false;
            }

            if (!this.IsDone<ClearLabelTextPropertyAutoRule>())
            {
                return false;
            }

            if (!this.IsDone<SetDefaultPropertiesAutoRule>())
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<SetOrderPropertyAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            return true;
        }
    }
}
