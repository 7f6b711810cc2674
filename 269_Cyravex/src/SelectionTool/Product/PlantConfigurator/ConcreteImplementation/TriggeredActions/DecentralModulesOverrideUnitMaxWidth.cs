/*
 * Copies the system-wide maximum width onto the per-unit UnitMaxWidth option of every unit on the
 * DecentralModules and DecentralModulesOutside pages when MaxWidth changes. Execute reads the
 * system value once and hands it to OverrideForPage for each page in turn, so any width set on an
 * individual unit is overwritten.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesOverrideUnitMaxWidth : TriggeredAction
    {
        public DecentralModulesOverrideUnitMaxWidth(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override bool ExecuteOnlyOnUserChange
        {
            get { return true; }
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "MaxWidth"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedMaxWidth = StructureHelper.GetSystemMaxWidthOption(model);
            // With no system width selected nothing is written, and the units keep their current
            // widths.
            if (!selectedMaxWidth.HasValue)
                return;

            OverrideForPage(model, "DecentralModules", selectedMaxWidth.Value);
            OverrideForPage(model, "DecentralModulesOutside", selectedMaxWidth.Value);
        }

        /// <summary>
        /// Sets every UnitMaxWidth int option found on the named page; a page without units yields
        /// nothing to change.
        /// </summary>
        private static void OverrideForPage(IGraph model, string pageName, int newValue)
        {
            var maxWidthOptions = StructureHelper.GetIntOptionForAllUnits(model, "UnitMaxWidth", pageName);

            // Override max width for all decentral modules units
            foreach (var maxWidthOption in maxWidthOptions)
                maxWidthOption.Value = newValue;
        }
    }
}
