/*
 * Completion gate for the AsInterfaceAccessories auto rules. When holds only after base.When()
 * passes and the general ArticleInWrongDeviceTypeRule is done. Then records the gate itself as
 * done via MarkAsDone.
 */
namespace Cyravex.SelectionTool.Business.Rules.AsInterfaceAccessories.Auto
{
    using Cyravex.Rule;
    using Cyravex.Business.SelectionTool.Model;
    using Base;

    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            this.RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();
            this.MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            // Zuerst alle Initialen Regeln
            if (!base.When())
            {
                return false;
            }

            // Artikel im falschen Gerätetyp prüfen
            if (!this.IsDone<Cyravex.SelectionTool.Business.Rules.GeneralInitial.ArticleInWrongDeviceTypeRule>())
            {
                // The gate stays closed until the wrong-device-type check has run.
                return false;
            }

            return true;
        }
    }
}
