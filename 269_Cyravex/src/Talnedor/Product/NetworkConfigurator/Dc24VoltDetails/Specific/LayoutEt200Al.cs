/*
 * Supplies the ET200 AL two-phase details grid. GetCircuits describes one circuit with six rows,
 * and GetCellData fills each row's cell per module, keyed by the row's header text id. GetNetworks
 * gathers the modules for that circuit, and GetErrorStatus2L adds a phase-current check on top of
 * the base status. Rows, cells and networks are tied together only by the header text ids and the
 * Circuits.CircuitEt200Al value, so an id renamed in GetCircuits must also be renamed in
 * GetCellData.
 */
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific
{
    internal class LayoutEt200Al : DetailsLayout
    {
        public LayoutEt200Al(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> modules)
            : base(graph, device, modules) { }

        /// <summary>
        /// Columns that are not TwoPhaseModuleColumn get no cell. Otherwise each case returns the
        /// module's view model only while its own show flag holds, and null leaves the cell empty.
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

                // Both sum rows depend on the infeed selection, so a module with infeed off has
                // empty sum cells even if it carries load currents.
                case "InfeedSettingsPopup.Sum1L":
                    return module.InfeedSelection.Value ? module.ModifiedLoadCurrent1LSumViewModel : null;

                case "InfeedSettingsPopup.Sum2L":
                    return module.InfeedSelection.Value ? module.ModifiedLoadCurrent2LSumViewModel : null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Because this is an iterator, the row list and the circuit view model are built anew on
        /// each enumeration.
        /// </summary>
        public override IEnumerable<ICircuit> GetCircuits()
        {
            var infeedCircuitRows = new List<CircuitRowViewModel>
            {
                new CircuitRowViewModel(Circuits.CircuitEt200Al, "InfeedSettingsPopup.PrivateConsumption2L"),
                new CircuitRowViewModel(Circuits.CircuitEt200Al, "InfeedSettingsPopup.Infeed2L", "InfeedSettingsPopup.Infeed2LInfo"),
                new CircuitRowViewModel(Circuits.CircuitEt200Al, "InfeedSettingsPopup.Current1L"),
                new CircuitRowViewModel(Circuits.CircuitEt200Al, "InfeedSettingsPopup.Current2L"),
                new CircuitRowViewModel(Circuits.CircuitEt200Al, "InfeedSettingsPopup.Sum1L", "InfeedSettingsPopup.Sum2LInfo"),
                new CircuitRowViewModel(Circuits.CircuitEt200Al, "InfeedSettingsPopup.Sum2L", "InfeedSettingsPopup.Sum2LInfo"),
            };

            const string headerInfoTextId = "InfeedSettingsPopup.TotalSumInfo.ET200_AL";
            // This block size is passed into CircuitViewModel; the single-segment circuits in
            // LayoutEt200S use 1 instead.
            const int errorCalcBlockSize = 2;
            var data = new CircuitViewModel(Circuits.CircuitEt200Al, "InfeedSettingsPopup.TotalSumHeader.ET200_AL", headerInfoTextId, infeedCircuitRows, errorCalcBlockSize);

            yield return data;
        }

        public override IEnumerable<IDetailsNetwork> GetNetworks(CircuitViewModel circuitViewModel)
        {
            // Any other circuit yields no networks.
            if (circuitViewModel.Circuit != Circuits.CircuitEt200Al)
                yield break;

            // Each top-level module is combined with its SubModules into one flat sequence, and
            // OfType drops entries that are not ModuleColumnBase before the 2L networks are built.
            var modules = Modules.SelectMany(m => m.Yield().Concat(m.SubModules)).OfType<ModuleColumnBase>();
            foreach (var network in GetNetworks2L(modules))
                yield return network;
        }

        protected override ErrorStateViewModel GetErrorStatus2L(ModuleColumnBase module)
        {
            // An error from the base check wins and keeps its own text. Only a non-error result
            // can be raised to an error, when the module exceeds its maximum phase current.
            var errorStatus = base.GetErrorStatus2L(module);
            if (errorStatus.Status == "Error")
                return errorStatus;

            if (module is TwoPhaseModuleColumn moduleColumn && moduleColumn.IsMaxPhaseCurrentExceeded)
                errorStatus = new ErrorStateViewModel("Error", PhaseCurrentExceededTextId);
            return errorStatus;
        }
    }
}
