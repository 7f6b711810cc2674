/*
 * Overrides the maximum sum current used by the inherited phase-current check for ET200_ECOPN
 * devices. It prefers values from Dc24VoltCalculationService and falls back to the base
 * calculation. When only runs once the ECOPN AllAutoRulesCompletedRule is done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_ECOPN.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN
{
    public class PhaseCurrentExceededRule : BasePhaseCurrentExceededRule
    {
        protected override double CalculateSumCurrentMax(Article article, string sumCurrentMaxPropertyKey)
        {
            // Only the key SumCurrent1LMax takes the 1L path. Any other key takes the 2L path.
            if (sumCurrentMaxPropertyKey == "SumCurrent1LMax")
            {
                var currentConsumptionMax1L =
                    Dc24VoltCalculationService.GetCurrentConsumptionMax1L(SolutionGraph, article);
                // A result of exactly zero counts as no value. For example, a 1L consumption of 0
                // returns the base value for SumCurrent1LMax, while 0.5 is returned as is.
                if (currentConsumptionMax1L == 0)
                {
                    return base.CalculateSumCurrentMax(article, sumCurrentMaxPropertyKey);
                }
                else
                {
                    return currentConsumptionMax1L;
                }
            }
            else
            {
                var currentConsumptionMax2L =
                    Dc24VoltCalculationService.GetCurrentConsumptionMax2L(SolutionGraph, article);
                if (currentConsumptionMax2L == 0)
                {
                    return base.CalculateSumCurrentMax(article, sumCurrentMaxPropertyKey);
                }
                else
                {
                    return currentConsumptionMax2L;
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // This rule does not derive from BaseDeviceRuleEt200EcoPn, so it checks the auto-rule
            // gate itself before filtering devices.
            if (IsDone<AllAutoRulesCompletedRule>())
            {
                return IterateDevices(d => d.DeviceTypeId == "ET200_ECOPN");
            }

            return false;
        }
    }
}
