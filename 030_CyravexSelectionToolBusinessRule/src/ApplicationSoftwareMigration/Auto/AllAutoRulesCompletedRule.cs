/*
 * Completion gate for the ApplicationSoftwareMigration auto rules. When holds only after
 * base.When() passes and both CreateArticleAutoRule and SetConfigurationIncompleteAutoRule are
 * marked done. Then marks the gate itself as done through the same MarkAsDone/IsDone pair.
 */
namespace Cyravex.SelectionTool.Business.Rules.ApplicationSoftwareMigration.Auto
{
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;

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
                // If the inherited precondition fails, neither done-check is reached.
                return false;
            }

            // Artikel anlegen
            if (!this.IsDone<CreateArticleAutoRule>())
            {
                return false;
            }

            // Konfiguration auf Vollständigkeit prüfen
            if (!this.IsDone<SetConfigurationIncompleteAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}
