/*
 * Marks the whole migration complete by inserting a MigrationCompletedFact. It does this once the
 * base checks pass and a RulePassedFact exists for each of the five postprocessing rules named in
 * When.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules
{
    public class AllMigrationPostprocessingCompletedRule : BaseCreateMigrationRule
    {
        /// <summary>
        /// The checks are joined with &amp;&amp;, so one missing fact is enough to hold back
        /// completion. A postprocessing rule whose passed fact is not listed here is not waited
        /// for.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // the postprocessing is interpreted as done, if all postprocessing rules have passed
            return FactLocator.Exists<Rule.Fact.RulePassedFact<Postprocessing.PowerSupplyInsufficientRule>>(this)
                   && FactLocator.Exists<Rule.Fact.RulePassedFact<Postprocessing.WithoutCPURule>>(this)
                   && FactLocator.Exists<Rule.Fact.RulePassedFact<Postprocessing.WidthLimitRule>>(this)
                   && FactLocator.Exists<Rule.Fact.RulePassedFact<Postprocessing.HasNoModulesRule>>(this)
                   && FactLocator.Exists<Rule.Fact.RulePassedFact<Postprocessing.TemperatureLimitRule>>(this);
        }

        public override void Then()
        {
            base.Then();
            // Inserted only after base.Then(), which throws when no product service is registered,
            // so the completed fact never appears without one.
            FactLocator.Insert(new MigrationCompletedFact(), this);
        }
    }
}
