/*
 * Static helpers that read and write a unit's "connect to unit" options in a configurator graph
 * model. The chosen target is held in two places: the option's value, which is matched against a
 * node's TreeId, and an "UnitToConnectToId" entry on the option. ClearUnitToConnectToOption resets
 * the paired bool option, hides the string option and removes both its value and that entry.
 * GetConnectedUnits and IsConnectedToEt200Al scan units on the "DecentralModulesOutside" page for
 * visible options that point at a given unit's TreeId.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    /// <summary>
    /// Gives static helper methods for connecting units or similar functionality
    /// </summary>
    internal class UnitConnectionHelper
    {
        public static void SetCompositionToConnectToId(UserSelectionConfiguratorOptionalString unitToConnectToOption,
            string id)
        {
            unitToConnectToOption["UnitToConnectToId"] = id;
        }

        public static string GetCompositionToConnectToId(UserSelectionConfiguratorOptionalString unitToConnectToOption)
        {
            // Without a stored entry, for example after ClearUnitToConnectToOption removed it, the
            // result is null rather than an exception from the indexer.
            if (unitToConnectToOption.ContainsKey("UnitToConnectToId"))
            {
                return (string) unitToConnectToOption["UnitToConnectToId"];
            }

            return null;
        }

        public static void ClearUnitToConnectToOption(UserSelectionConfiguratorOptionalBool connectToUnitOption,
            UserSelectionConfiguratorOptionalString unitToConnectToOption)
        {
            connectToUnitOption.Value = false;
            unitToConnectToOption.Visible = false;
            unitToConnectToOption.ClearValue();
            unitToConnectToOption.TryRemove("UnitToConnectToId");
        }

        public static IEnumerable<UserSelectionConfiguratorListElement> GetConnectedUnits(IGraph model,
            UserSelectionConfiguratorListElement unitToConnectTo)
        {
            return StructureHelper.GetAllUnits(model, "DecentralModulesOutside").Where(unit =>
                IsConnectedToUnit(model, unit, unitToConnectTo));
        }

        public static UserSelectionConfiguratorComposition GetSelectedCompositionToConnectTo(IGraph model,
            UserSelectionConfiguratorOptionalString unitToConnectToOption)
        {
            // A hidden option counts as "not connected" even if it still holds a value, so callers
            // get null and take their own fallback.
            if (!unitToConnectToOption.Visible || !unitToConnectToOption.HasValue)
            {
                return null;
            }

            // Every composition node is searched by TreeId; when none matches, FirstOrDefault
            // yields null.
            return model.Nodes
                .OfType<UserSelectionConfiguratorComposition>().FirstOrDefault(unitInside =>
                    unitInside.TreeId == unitToConnectToOption.Value);
        }

        public static bool HasEt200SpAndAl(IGraph model)
        {
            var isEt200Sp = StructureHelper.GetSelectedPeripheryInsideDeviceType(model) == "ET200_SP";
            var isEt200Al = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model) == "ET200_AL";
            return isEt200Sp && isEt200Al;
        }

        private static bool IsConnectedToUnit(IGraph model, UserSelectionConfiguratorListElement connectedUnit,
            UserSelectionConfiguratorListElement unitToConnectTo)
        {
            var optionToConnect = StructureHelper.GetUnitToConnectToOption(model, connectedUnit);
            // Hidden options are ignored here too, as in GetSelectedCompositionToConnectTo.
            return optionToConnect.Visible && optionToConnect.ValueIsEqualTo(unitToConnectTo.TreeId);
        }

        public static bool IsConnectedToEt200Al(IGraph model, UserSelectionConfiguratorListElement unit)
        {
            // Unless both ET200_SP inside and ET200_AL outside are selected, this is false and the
            // && skips scanning the units.
            return HasEt200SpAndAl(model) && GetConnectedUnits(model, unit).Any();
        }
    }
}
