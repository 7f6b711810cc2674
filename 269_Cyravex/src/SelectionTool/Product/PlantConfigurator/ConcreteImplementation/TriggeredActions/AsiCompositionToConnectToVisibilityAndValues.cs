/*
 * When the AsInterface option is set to true, this action refreshes, for each ASI unit row, the
 * option that names the composition the row connects to. The candidates come from
 * GetAllCompositionsToConnectTo in the base class. Their tree ids become the available values, and
 * a list of display names in the same order is stored beside them. The option is visible only
 * while at least one candidate exists. UpdateSelectedValue then checks the chosen value against
 * the stored connection id: it records a missing id, re-selects a candidate that is still offered,
 * or clears the value and the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class AsiCompositionToConnectToVisibilityAndValues
        : SetAsiCompositionToConnectToBase
    {
        public AsiCompositionToConnectToVisibilityAndValues(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        /// <summary>
        /// A change to any of these named options runs Execute again.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Control";
                yield return "Periphery";
                yield return "AsInterface";
                yield return "UnitName";
                yield return "Units";
                yield return "AsiUnitName";
            }
        }

        public override void Execute(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // When AsInterface is not selected, every ASI row keeps whatever values and visibility
            // it already had.
            bool isAsInterfaceComponentSelected =
                StructureHelper.GetAsInterfaceOption(model).ValueIsEqualTo(true);
            if (!isAsInterfaceComponentSelected)
            {
                return;
            }

            foreach (UserSelectionConfiguratorListElement asiUnitRow in
                StructureHelper.GetAllAsiUnits(model))
            {
                // Order matters: UpdateSelectedValue checks AvailableValues, so the available
                // values must be set first.
                SetAvailableValues(model, asiUnitRow);
                UpdateSelectedValue(model, asiUnitRow);
            }
        }

        /// <summary>
        /// Looks up the composition the option currently points to and stores its Id on the option.
        /// When UnitConnectionHelper finds no such composition, nothing is stored.
        /// </summary>
        public static void SetIdToSelectedUnit(
            IGraph model,
            UserSelectionConfiguratorOptionalString compositionToConnectToOption)
        {
            UserSelectionConfiguratorComposition selectedComposition =
                UnitConnectionHelper.GetSelectedCompositionToConnectTo(
                    model,
                    compositionToConnectToOption);
            if (null != selectedComposition)
            {
                UnitConnectionHelper.SetCompositionToConnectToId(
                    compositionToConnectToOption,
                    selectedComposition.Id);
            }
        }

        private void SetAvailableValues(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            UserSelectionConfiguratorOptionalString compositionToConnectToOption =
                StructureHelper.GetAsiCompositionToConnectToOption(model, unit);

            // Materialised once, so the emptiness checks, the tree ids and the names all come from
            // the same snapshot in the same order.
            List<UserSelectionConfiguratorComposition> compositionsToConnectTo =
                GetAllCompositionsToConnectTo(model).ToList();

            // An option that is already hidden is left alone while there is still nothing to offer.
            if (!compositionToConnectToOption.Visible && !compositionsToConnectTo.Any())
            {
                return;
            }

            SetAvailableValuesAndSelectValue(
                compositionToConnectToOption,
                compositionsToConnectTo.Select(
                    (UserSelectionConfiguratorComposition composition) => (composition.TreeId)));

            // There is one name per candidate, in the same order as the tree ids passed above. The
            // Select runs lazily when ScalarTypeList is built from it.
            IEnumerable<string> availableUnitToConnectToNames = compositionsToConnectTo.Select(
                (UserSelectionConfiguratorComposition composition) =>
                    GetCompositionName(model, composition));

            compositionToConnectToOption["AvailableUnitToConnectToNames"] =
                new ScalarTypeList<string>(availableUnitToConnectToNames);

            // With no composition to connect to, the option is hidden; a later run shows it again
            // once a composition to connect to exists.
            compositionToConnectToOption.Visible =
                compositionsToConnectTo.Any();
        }

        /// <summary>
        /// A candidate that is a list element (a unit row) is shown by its selected unit name. Any
        /// other composition is shown by the selected control device type.
        /// </summary>
        private static string GetCompositionName(
            IGraph model,
            UserSelectionConfiguratorComposition composition)
        {
            var unit = composition as UserSelectionConfiguratorListElement;
            if (null != unit)
            {
                return StructureHelper.GetSelectedUnitName(model, unit);
            }

            return StructureHelper.GetSelectedControlDeviceType(model);
        }

        private static void UpdateSelectedValue(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            // The candidates are fetched again here rather than passed in. The lazy sequence is
            // only walked by the FirstOrDefault below.
            IEnumerable<UserSelectionConfiguratorComposition> compositionsToConnectTo =
                GetAllCompositionsToConnectTo(model);

            UserSelectionConfiguratorOptionalString compositionToConnectToOption =
                StructureHelper.GetAsiCompositionToConnectToOption(model, unit);

            if (compositionToConnectToOption.HasValue)
            {
                string compositionToConnectToId =
                    UnitConnectionHelper.GetCompositionToConnectToId(
                        compositionToConnectToOption);

                // No id is stored yet, so the id of the composition the value currently points to
                // is recorded and the value is kept.
                if (compositionToConnectToId == null)
                {
                    SetIdToSelectedUnit(model, compositionToConnectToOption);
                    return;
                }

                // The stored id is matched against Id, while the option's value holds TreeId. So
                // the same composition is found through its Id and its TreeId is selected.
                UserSelectionConfiguratorComposition unitToConnectTo =
                    compositionsToConnectTo.FirstOrDefault(
                        (UserSelectionConfiguratorComposition node) =>
                            node.Id == compositionToConnectToId);

                if (null != unitToConnectTo)
                {
                    // The value already points at the stored composition, so nothing changes.
                    if (compositionToConnectToOption.ValueIsEqualTo(unitToConnectTo.TreeId))
                    {
                        return;
                    }

                    // The composition is offered but not selected, so it is selected again by its
                    // tree id.
                    if (compositionToConnectToOption.AvailableValues.Contains(
                            unitToConnectTo.TreeId))
                    {
                        compositionToConnectToOption.Value =
                            unitToConnectTo.TreeId;
                        return;
                    }
                }
            }

            // Reached when the option has no value, when the stored id matches no candidate, or
            // when the matching candidate is not among the available values. Both the value and
            // the "UnitToConnectToId" entry are removed.
            compositionToConnectToOption.ClearValue();
            compositionToConnectToOption.TryRemove("UnitToConnectToId");
        }
    }
}
