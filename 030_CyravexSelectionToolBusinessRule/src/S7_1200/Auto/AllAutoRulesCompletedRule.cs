/*
 * Acts as a gate rule of type "Auto". It fires only when the base condition holds and a passed
 * fact exists for each of eight other rules. On firing, it inserts its own passed fact so that
 * later rules can wait for all automatic rules to finish.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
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
            // This fact is what NoCpuRule resolves before it will run, so removing this insert
            // would keep such dependent rules from ever firing.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // ArticleInWrongDeviceTypeRule hat einen Fehler zurückgeliefert und wurde dadurch entfernt!
            if (null == FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault()) return false;

            // Each check takes only the first resolved fact. A single missing passed fact, for
            // whatever reason, makes the whole gate return false.
            if (null == FactLocator.Resolve<IRulePassedFact<ChangeSlotCountByCpuAutoRule>>(this).FirstOrDefault()) return false;
            if (null == FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault()) return false;
            if (null == FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault()) return false;
            if (null == FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault()) return false;
            if (null == FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault()) return false;
            if (null == FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).FirstOrDefault()) return false;
            if (null == FactLocator.Resolve<IRulePassedFact<SetSignalBoardSlotToCpuAutoRule>>(this).FirstOrDefault()) return false;

            return true;
        }
    }
}
