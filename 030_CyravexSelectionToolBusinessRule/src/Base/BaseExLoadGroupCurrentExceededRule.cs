/*
 * Error rule for devices holding Ex modules. Each Ex load group is checked by taking its modules
 * in slot order and treating the first as the module whose catalog maximum output current bounds
 * the group. CalculationServiceEt200Sp.LoadGroupIsFull is then asked whether the remaining modules
 * exceed that maximum. One full group is enough for a single violation on the device, after which
 * the device is retracted from FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// Check if the MaxCurrentOutputExceeded.
    /// </summary>
    public abstract class BaseExLoadGroupCurrentExceededRule : PureBaseDeviceRule
    {
        protected BaseExLoadGroupCurrentExceededRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(Device device)
        {
            var exModulesHelper = new ExModulesHelper(SolutionGraph, ProductService);

            if (!exModulesHelper.HasExModules(device)) return;

            if (!exModulesHelper.GetExLoadGroups(device).Any(exLoadGroup => IsMaxCurrentOutputExceeded(exLoadGroup, device, exModulesHelper))) return;

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            FactLocator.Retract(device);
        }

        private bool IsMaxCurrentOutputExceeded(LoadGroupAccessory loadGroup, Device device, ExModulesHelper exModulesHelper)
        {
            // Sorting by the position of each module's incoming slot makes the leftmost module of
            // the group its current source; First then requires the group to hold at least one
            // module.
            var remainingModules = loadGroup.Modules
                .OrderBy(mod => mod.GetSlotIncoming(SolutionGraph).SlotPositionInRack)
                .ToList();

            var maxOutputApplicableModule = remainingModules.First();

            var remainingModulesIgnoringStart = remainingModules.Except(EnumerableExtensions.Yield(maxOutputApplicableModule)).ToList();
            var outputCurrentMax = exModulesHelper.GetOutputCurrentMax(device, maxOutputApplicableModule.Mlfb);

            //BE (Burst engineering) uses MaxCurrentOutput of modules for very different things. Since the Burst-Engineering returns
            //00000,00 for all the values the rule will not work at all if the MaxCurrentOutput is 00000,00. We need the values. (from Catalog)
            if (!remainingModulesIgnoringStart.Any() || outputCurrentMax == null || outputCurrentMax.IsNull)
            {
                return false;
            }
            
            return CalculationServiceEt200Sp.LoadGroupIsFull(ProductService, remainingModulesIgnoringStart, outputCurrentMax);
        }
    }
}
