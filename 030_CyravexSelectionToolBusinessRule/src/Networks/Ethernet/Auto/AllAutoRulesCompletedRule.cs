using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Ethernet.Auto
{
    /// <summary>
    /// Stellt sicher, dass alle automatischen Ethernet-Regeln abgeschlossen
    /// sind.
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        /// <summary>
        /// Creates a new rule.
        /// </summary>
        public AllAutoRulesCompletedRule()
            : base() => RuleType = "Auto";

        /// <inheritdoc/>
        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Alle tieferen regeln abschließen
            if (!IsDone<DefaultAddressAutoRule>())
            {
                return false;
            }
            if (!IsDone<DefaultSubnetMaskAutoRule>())
            {
                return false;
            }
            return true;
        }
    }
}
