/*
 * Supplies the ET200 eco PN two-phase details grid, whose rows depend on which phases the modules
 * show. GetCircuits always starts with the private-consumption and infeed rows. It then asks
 * GetPhaseVisibility which phases to show, and one of the two helpers appends the matching current
 * and sum rows. GetCellData fills cells by header text id, GetNetworks flattens modules and
 * submodules for the 2L networks, and GetErrorStatus2L checks the calculated phase current.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific
{
    internal class LayoutEt200EcoPn : DetailsLayout
    {
        public LayoutEt200EcoPn(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> modules)
            : base(graph, device, modules) { }

        /// <summary>
        /// The mapping is the same for every row id whatever the phase visibility; which rows
        /// appear is decided only in GetCircuits.
        /// </summary>
        public override object GetCellData(CircuitRowViewModel row, IModuleColumn moduleColumn)
        {
            var module = moduleColumn as TwoPhaseModuleColumn;
            if (module == null)
                return null;

            switch (row.HeaderTextId)
            {
                case "InfeedSettingsPopup.PrivateConsumption2L":
                    return module.IsSuppliedBy1L ? module.CurrentOwnText : null;

                case "InfeedSettingsPopup.Infeed2L":
                    return module.ShowInfeedLoad ? module.InfeedSelection : null;

                case "InfeedSettingsPopup.Current1L":
                    return module.ShowCurrentLoad1L ? module.LoadCurrent1L : null;

                case "InfeedSettingsPopup.Current2L":
                    return module.ShowCurrentLoad2L ? module.LoadCurrent2L : null;

                case "InfeedSettingsPopup.Sum1L":
                    return module.InfeedSelection.Value ? module.ModifiedLoadCurrent1LSumViewModel : null;

                case "InfeedSettingsPopup.Sum2L":
                    return module.InfeedSelection.Value ? module.ModifiedLoadCurrent2LSumViewModel : null;

                default:
                    return null;
            }
        }

        public override IEnumerable<ICircuit> GetCircuits()
        {
            // Every module must be a TwoPhaseModuleColumn or the cast throws InvalidCastException.
            // Because this is an iterator method, that happens on the first enumeration, not on
            // the call.
            var twoPhaseModuleColumns = Modules.Select(col => (TwoPhaseModuleColumn)col).ToList();
            var circuitRows = new List<CircuitRowViewModel>
            {
                new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, "InfeedSettingsPopup.PrivateConsumption2L"),
                new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, "InfeedSettingsPopup.Infeed2L", "InfeedSettingsPopup.Infeed2LInfo")
            };

            // For L1 the rows become private consumption, infeed, Current1L and Sum1L, and L2
            // gives the same with Current2L and Sum2L. Both gives all six rows, and any other
            // value leaves only the two leading rows.
            switch (GetPhaseVisibility(twoPhaseModuleColumns))
            {
                case PhaseVisibility.L1:
                    AddSinglePhaseCircuitRows(intoCircuitRows: circuitRows, currentHeaderTextId: "InfeedSettingsPopup.Current1L", sumHeaderTextId: "InfeedSettingsPopup.Sum1L");
                    break;

                case PhaseVisibility.L2:
                    AddSinglePhaseCircuitRows(intoCircuitRows: circuitRows, currentHeaderTextId: "InfeedSettingsPopup.Current2L", sumHeaderTextId: "InfeedSettingsPopup.Sum2L");
                    break;

                case PhaseVisibility.Both:
                    AddBothPhasesCircuitRows(circuitRows);
                    break;
            }

            const string headerInfoTextId = "InfeedSettingsPopup.TotalSumInfo.ET200_AL";
            const int errorCalcBlockSize = 2;
            var circuitViewModel = new CircuitViewModel(Circuits.CircuitEt200EcoPn, "InfeedSettingsPopup.TotalSumHeader.ET200_AL", headerInfoTextId, circuitRows, errorCalcBlockSize);

            yield return circuitViewModel;
        }

        /// <summary>
        /// Adds the current row and then the sum row for one phase, so that phase's pair of rows
        /// follows the infeed row.
        /// </summary>
        private static void AddSinglePhaseCircuitRows(ICollection<CircuitRowViewModel> intoCircuitRows, string currentHeaderTextId, string sumHeaderTextId)
        {
            intoCircuitRows.Add(new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, currentHeaderTextId));
            // The sum row takes the Sum2LInfo text for either phase.
            intoCircuitRows.Add(new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, sumHeaderTextId, "InfeedSettingsPopup.Sum2LInfo"));
        }

        /// <summary>
        /// Appends both currents first and then both sums, so the two sum rows sit together below
        /// the current rows.
        /// </summary>
        private static void AddBothPhasesCircuitRows(ICollection<CircuitRowViewModel> circuitRows)
        {
            circuitRows.Add(new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, "InfeedSettingsPopup.Current1L"));
            circuitRows.Add(new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, "InfeedSettingsPopup.Current2L"));
            circuitRows.Add(new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, "InfeedSettingsPopup.Sum1L", "InfeedSettingsPopup.Sum2LInfo"));
            circuitRows.Add(new CircuitRowViewModel(Circuits.CircuitEt200EcoPn, "InfeedSettingsPopup.Sum2L", "InfeedSettingsPopup.Sum2LInfo"));
        }

        public override IEnumerable<IDetailsNetwork> GetNetworks(CircuitViewModel circuitViewModel)
        {
            if (circuitViewModel.Circuit != Circuits.CircuitEt200EcoPn)
                yield break;

            var modules = Modules.SelectMany(m => m.Yield().Concat(m.SubModules)).OfType<ModuleColumnBase>();
            foreach (var network in GetNetworks2L(modules))
                yield return network;
        }

        protected override ErrorStateViewModel GetErrorStatus2L(ModuleColumnBase module)
        {
            var errorStatus = base.GetErrorStatus2L(module);
            if (errorStatus.Status == "Error")
                return errorStatus;

            // Uses the calculated phase current flag, and only when the base status is not already
            // an error.
            if (module is TwoPhaseModuleColumn moduleColumn && moduleColumn.IsMaxCalculatedPhaseCurrentExceeded)
                errorStatus = new ErrorStateViewModel("Error", PhaseCurrentExceededTextId);
            return errorStatus;
        }
    }
}
