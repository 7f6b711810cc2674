/*
 * Concrete base-unit optimization rule: it targets devices whose optimization value is "OneSlot"
 * and counts as applied when BaseUnitOptimizer added at least one base unit cover.
 */
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class InsertBaseUnitCoverAutoRule : OptimizedBaseUnitAutoRuleBase
    {
        protected override string OptimizePropertyValue
        {
            get { return "OneSlot"; }
        }

        protected override bool Apply(BaseUnitOptimizer optimizer, Device device, ISolutionGraph solutionGraph)
        {
            return optimizer.AddBaseUnitCovers(device, solutionGraph) > 0;
        }
    }
}
