/*
 * Extends the rule wrapper with deletion for plugins, forwarding Delete to the calculation result
 * the base class holds in Result.
 */
using Cyravex.Business.Rules;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class DeletableRuleWrapper : RuleWrapper, IDeletableRule
    {
        public DeletableRuleWrapper(string calculationId, string ruleType, CalculationResult result) : base(
            calculationId, ruleType, result)
        {
        }

        public void Delete()
        {
            Result.Delete();
        }
    }
}
