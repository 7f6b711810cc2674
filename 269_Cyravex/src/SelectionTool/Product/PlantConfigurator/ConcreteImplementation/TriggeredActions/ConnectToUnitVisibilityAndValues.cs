/*
 * When a periphery-outside device type exists, this action updates each unit on
 * "DecentralModulesOutside". It sets the visibility of the unit's ConnectToUnit switch and its
 * UnitToConnectTo option. It offers the units of "DecentralModules" as targets with their names.
 * It then reconciles the chosen target with the stored connection id. Within each unit the order
 * matters. SetAvailableValues reads the visibility just set, and UpdateSelectedValue checks the
 * values just offered. Any mismatch clears both options through
 * UnitConnectionHelper.ClearUnitToConnectToOption.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class ConnectToUnitVisibilityAndValues : TriggeredAction
    {
        public ConnectToUnitVisibilityAndValues(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Periphery";
                yield return "PeripheryOutside";
                yield return "ConnectToUnit";
                yield return "UnitName";
                yield return "Units";
            }
        }

        public override void Execute(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Without a periphery-outside device type, every outside unit keeps its previous
            // visibility, values and selection.
            bool hasPeripheryOutside = StructureHelper.HasPeripheryOutsideDeviceType(model);

            if (!hasPeripheryOutside)
            {
                return;
            }

            foreach (var unit in StructureHelper.GetAllUnits(model, "DecentralModulesOutside"))
            {
                SetVisibility(model, unit);
                SetAvailableValues(model, unit);
                UpdateSelectedValue(model, unit);
            }
        }

        /// <summary>
        /// Stores the Id of the unit the option currently points to on the option. It does nothing
        /// when no such unit is found.
        /// </summary>
        public static void SetIdToSelectedUnit(IGraph model, UserSelectionConfiguratorOptionalString unitToConnectToOption)
        {
            var selectedComposition = UnitConnectionHelper.GetSelectedCompositionToConnectTo(model, unitToConnectToOption);
            if (selectedComposition != null)
            {
                UnitConnectionHelper.SetCompositionToConnectToId(unitToConnectToOption, selectedComposition.Id);
            }
        }

        private static void SetVisibility(IGraph model, UserSelectionConfiguratorListElement unit)
        {
            // The switch is shown only when HasEt200SpAndAl is true. The target option also needs
            // the switch set to true. Example: helper true and switch false gives a visible switch
            // and a hidden target.
            var isConnectableAndDefault = UnitConnectionHelper.HasEt200SpAndAl(model);
            var connectToUnitOption = StructureHelper.GetConnectToUnitOption(model, unit);
            var unitToConnectToOption = StructureHelper.GetUnitToConnectToOption(model, unit);

            connectToUnitOption.Visible = isConnectableAndDefault;

            var visibility = isConnectableAndDefault && connectToUnitOption.ValueIsEqualTo(true);
            unitToConnectToOption.Visible = visibility;
        }

        private void SetAvailableValues(IGraph model, UserSelectionConfiguratorListElement unit)
        {
            UserSelectionConfiguratorOptionalString unitToConnectToOption =
                StructureHelper.GetUnitToConnectToOption(model, unit);

            // A hidden target option keeps its earlier available values. This relies on
            // SetVisibility having run first for the same unit.
            if (!unitToConnectToOption.Visible)
            {
                return;
            }

            // Materialised so the tree ids and the names come from one snapshot in the same order,
            // one name per target unit.
            var units = StructureHelper.GetAllUnits(model, "DecentralModules").ToList();
            SetAvailableValuesAndSelectValue(
                stringOption: unitToConnectToOption,
                availableValues: units.Select((UserSelectionConfiguratorListElement unitInside) => unitInside.TreeId).ToList());

            var availableUnitToConnectToNames = units.Select(unitInside => StructureHelper.GetSelectedUnitName(model, unitInside));
            unitToConnectToOption["AvailableUnitToConnectToNames"] =
                new Collections.Generic.ScalarTypeList<string>(availableUnitToConnectToNames);
        }

        /// <summary>
        /// Runs whether or not the target option is visible. A hidden option that still holds a
        /// value is checked the same way.
        /// </summary>
        private static void UpdateSelectedValue(IGraph model, UserSelectionConfiguratorListElement unit)
        {
            IEnumerable<UserSelectionConfiguratorListElement> units =
                StructureHelper.GetAllUnits(model, "DecentralModules");

            UserSelectionConfiguratorOptionalBool connectToUnitOption =
                StructureHelper.GetConnectToUnitOption(model, unit);
            UserSelectionConfiguratorOptionalString unitToConnectToOption =
                StructureHelper.GetUnitToConnectToOption(model, unit);

            if (unitToConnectToOption.HasValue)
            {
                // A missing stored id is filled from the current value instead of clearing
                // anything.
                string unitToConnectToId = UnitConnectionHelper.GetCompositionToConnectToId(unitToConnectToOption);

                if (unitToConnectToId == null)
                {
                    SetIdToSelectedUnit(model, unitToConnectToOption);
                    return;
                }

                // The stored id is matched against Id, and the value is compared against that
                // unit's TreeId.
                var unitToConnectTo = units.FirstOrDefault(node => node.Id == unitToConnectToId);

                if (unitToConnectTo != null)
                {
                    // Everything is fine
                    if (unitToConnectToOption.ValueIsEqualTo(unitToConnectTo.TreeId))
                    {
                        return;
                    }

                    // Just select the right one
                    if (unitToConnectToOption.AvailableValues.Contains(unitToConnectTo.TreeId))
                    {
                        unitToConnectToOption.Value =
                            unitToConnectTo.TreeId;
                        return;
                    }
                }
            }

            // In every other case we clear the value
            UnitConnectionHelper.ClearUnitToConnectToOption(
                connectToUnitOption,
                unitToConnectToOption);
        }
    }
}
