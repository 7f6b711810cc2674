/*
 * Copies the system-wide reserve onto the per-unit UnitReserve option of every unit on the
 * DecentralModules and DecentralModulesOutside pages when Reserve changes. Execute reads the
 * system value once and hands it to OverrideForPage for each page in turn, so any reserve set on
 * an individual unit is overwritten.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesOverrideUnitReserve : TriggeredAction
    {
        public DecentralModulesOverrideUnitReserve(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override bool ExecuteOnlyOnUserChange
        {
            get { return true; }
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "Reserve"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var selectedReserve = StructureHelper.GetSystemReserveOption(model);
            // With no system reserve selected nothing is written, and the units keep their current
            // reserves.
            if (!selectedReserve.HasValue)
                return;

            OverrideForPage(model, "DecentralModules", selectedReserve.Value);
            OverrideForPage(model, "DecentralModulesOutside", selectedReserve.Value);
        }

        /// <summary>
        /// Sets every UnitReserve int option found on the named page; a page without units yields
        /// nothing to change.
        /// </summary>
        private static void OverrideForPage(IGraph model, string pageName, int newValue)
        {
            var reserveOptions = StructureHelper.GetIntOptionForAllUnits(model, "UnitReserve", pageName);

            // Override reserve for all decentral modules units
            foreach (var reserveOption in reserveOptions)
                reserveOption.Value = newValue;
        }
    }
}
