using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S71500_StarterKits.Auto
{
    /// <summary>
    /// Marker rule whose passed fact tells dependent rules that the auto rules are done.
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        #region Constructors

        public AllAutoRulesCompletedRule() : base()
        {
            this.RuleType = "Auto";
        }

        #endregion // Constructors

        #region Overrides of BaseDeviceRule

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // There is no condition of its own beyond the base check.
            return true;
        }

        #endregion
    }
}
