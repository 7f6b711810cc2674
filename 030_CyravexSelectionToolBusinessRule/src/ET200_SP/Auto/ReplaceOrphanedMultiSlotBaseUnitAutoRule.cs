/*
 * Base-unit optimization step. The device's optimization property value selects which replacements
 * run: "OneSlot" replaces multi-slot base units under incompatible modules, and "TwoSlot" replaces
 * orphaned multi-slot base units. Orphaned dummy base units are handled last in every case.
 */
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Graph;

using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class ReplaceOrphanedMultiSlotBaseUnitAutoRule : OptimizedBaseUnitAutoRuleBase
    {
        #region OptimizedBaseUnitAutoRuleBase

        protected override string? OptimizePropertyValue => null;

        protected override bool Apply(BaseUnitOptimizer optimizer, Device device, ISolutionGraph solutionGraph)
        {
            // Sums the counts returned by each optimizer call. For example, 2 from the two-slot
            // step plus 1 from the dummy step gives 3, and Apply returns true.
            int applyTimes = 0;

            string value = GetOptimizationPropertyValue(device);
            if ("OneSlot" == value)
            {
                applyTimes += optimizer.ReplaceMultiSlotBaseUnitsForIncompatibleModules(device, solutionGraph);
            }

            if ("TwoSlot" == value)
            {
                applyTimes += optimizer.ReplaceOrphanedMultiSlotBaseUnits(device, solutionGraph);
            }

            // diese Methode löscht immer oder ersetzt komplexe Base-Units. Daher darf diese Methode erst am Ende aufgerufen werden.
            applyTimes += optimizer.ReplaceOrphanedDummyBaseUnits(device, solutionGraph);

            // Any positive total reports a change. When no step applied anything, false is
            // returned.
            return applyTimes > 0;
        }
        #endregion
    }
}
