/*
 * Adds the IAcknowledgeableRule interface to a rule wrapper; construction and all state come from
 * RuleWrapper unchanged.
 */
using Cyravex.Business.Rules;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class AcknowledgeableRuleWrapper : RuleWrapper, IAcknowledgeableRule
    {
        public AcknowledgeableRuleWrapper(string calculationId, string ruleType, CalculationResult result)
            : base(calculationId, ruleType, result)
        {
        }
    }
}
