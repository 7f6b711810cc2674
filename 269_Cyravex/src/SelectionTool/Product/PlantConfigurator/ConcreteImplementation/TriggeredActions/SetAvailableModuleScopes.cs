/*
 * Recomputes the scope values offered on every module row whenever a trigger changes, for three
 * groups of rows: the central module rows, the rows of each unit on the "DecentralModules" page,
 * and the rows on the "DecentralModulesOutside" page. Execute reads the failsafe selection once
 * and passes it to each group. For the outside group it also passes whether the selected outside
 * device type is "ET200_PRO". GetValues builds the ordered value sequence, and the inherited
 * SetAvailableValuesAndSelectValue applies it to each row's scope option.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

#nullable enable

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class SetAvailableModuleScopes : TriggeredAction
    {
        public SetAvailableModuleScopes(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Failsafe";
                yield return "Control";
                yield return "Periphery";
                yield return "PeripheryOutside";
                yield return "Modules";
                yield return "Units";
                yield return "UnitModules";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var failsafeSelected = StructureHelper.IsFailsafeSelected(model);

            var centralModuleRows = GetAllCentralModuleRows(model);
            SetAvailableValuesAndSelectValue(model, centralModuleRows, failsafeSelected);

            var decentralModuleRows = GetAllPeripheryModuleRows(model, "DecentralModules");
            SetAvailableValuesAndSelectValue(model, decentralModuleRows, failsafeSelected);

            var decentralOutsideModuleRows = GetAllPeripheryModuleRows(model, "DecentralModulesOutside");
            // This is an exact string comparison, so any other device type, including null, gives
            // false. That keeps failsafe modules out of the outside rows.
            var isEt200Pro = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model) == "ET200_PRO";
            SetAvailableValuesAndSelectValue(model, decentralOutsideModuleRows, failsafeSelected, isEt200Pro);
        }

        private static IEnumerable<UserSelectionConfiguratorListElement> GetAllCentralModuleRows(IGraph model)
        {
            var centralModulesList = StructureHelper.GetCentralModulesList(model);
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, centralModulesList);
        }

        /// <summary>
        /// Asks for one module list per unit on the given page, then flattens their rows: first in
        /// unit order, then in the order GetOrderedChildren returns within each unit.
        /// </summary>
        private static IEnumerable<UserSelectionConfiguratorListElement> GetAllPeripheryModuleRows(IGraph model, string pageName)
        {
            return StructureHelper.GetAllUnits(model, pageName)
                .Select(unit => StructureHelper.GetUnitModulesList(model, unit))
                .SelectMany(list => UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list));
        }

        /// <summary>
        /// IoModules always comes first and OtherModules always comes last. FailsafeModules sits
        /// between them only when failsafe is selected and isEt200Pro is null (central or inside
        /// rows) or true. Example: failsafe selected with an outside type that is not ET200_PRO
        /// gives false here, so only two values are offered.
        /// </summary>
        private IEnumerable<string> GetValues(bool failsafeSelected, bool? isEt200Pro)
        {
            yield return "PlantConfigurator.TableNames.IoModules";

            if (failsafeSelected)
            {
                if (!isEt200Pro.HasValue || isEt200Pro.Value)
                {
                    yield return "PlantConfigurator.TableNames.FailsafeModules";
                }
            }

            yield return "PlantConfigurator.TableNames.OtherModules";
        }

        private void SetAvailableValuesAndSelectValue(IGraph model, IEnumerable<UserSelectionConfiguratorListElement> rows, bool failsafeSelected, bool? isEt200Pro = null)
        {
            // The values are a lazy iterator over the parameters only. Each enumeration by the
            // base method re-runs GetValues, and every run yields the same sequence.
            var values = GetValues(failsafeSelected, isEt200Pro);

            rows.ForEach(row =>
            {
                var scopeOption = StructureHelper.GetModuleScopeOption(model, row);
                // The base prefix picks the inherited two-argument method rather than this class's
                // overload with the same name.
                base.SetAvailableValuesAndSelectValue(scopeOption, values);
            });
        }
    }
}
