/*
 * Supplies the ET200S details grid as two circuits: an own-supply circuit with one current row,
 * and a load circuit with infeed, current and sum rows. GetCellData maps each row's header text id
 * to a property of a ModuleColumn, and GetCircuits yields the two circuits in that order.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific
{
    internal class LayoutEt200S : DetailsLayout
    {
        public LayoutEt200S(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> modules)
            : base(graph, device, modules) { }

        /// <summary>
        /// Only ModuleColumn columns get data. Here the Current1L row shows the module's own
        /// current text rather than a load current, while Current2L shows the single load current.
        /// </summary>
        public override object GetCellData(CircuitRowViewModel row, IModuleColumn moduleColumn)
        {
            var module = moduleColumn as ModuleColumn;
            if (module == null)
                return null;

            switch (row.HeaderTextId)
            {
                case "InfeedSettingsPopup.Current1L":
                    return module.IsSuppliedBy1L ? module.CurrentOwnText : null;

                case "InfeedSettingsPopup.Infeed2L":
                    return module.ShowInfeedLoad ? module.InfeedSelection : null;

                case "InfeedSettingsPopup.Current2L":
                    return module.ShowCurrentLoad ? module.LoadCurrent : null;

                case "InfeedSettingsPopup.Sum":
                    // The sum cell appears only when infeed is selected.
                    return module.InfeedSelection.Value ? module.ModifiedLoadCurrentSum : null;

                default:
                    return null;
            }
        }

        public override IEnumerable<ICircuit> GetCircuits()
        {
            var currentOwnCircuitRows = new List<CircuitRowViewModel>
            {
                new CircuitRowViewModel(Circuits.CircuitOwn, "InfeedSettingsPopup.Current1L"),
            };

            {
                // 1st current segment
                const string header1LTextId = "InfeedSettingsPopup.Header1L";
                // The inner braces scope these constants and data, so the second block can reuse
                // the same names.
                const string headerInfoTextId = "InfeedSettingsPopup.Block1LInfo";
                // Each circuit here uses a block size of 1, against 2 in the two-phase layouts.
                const int errorCalcBlockSize = 1;
                var data = new CircuitViewModel(Circuits.CircuitOwn, header1LTextId, headerInfoTextId, currentOwnCircuitRows, errorCalcBlockSize);

                yield return data;
            }

            var circuitRows = new List<CircuitRowViewModel>
            {
                new CircuitRowViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Infeed2L", "InfeedSettingsPopup.Infeed2LInfo"),
                new CircuitRowViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Current2L"),
                new CircuitRowViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Sum", "InfeedSettingsPopup.Sum2LInfo"),
            };

            {
                // 2nd current segment
                const string header1LTextId = "InfeedSettingsPopup.Header2L";
                const int errorCalcBlockSize = 1;
                // The load circuit has no header info text, so null is passed.
                var data = new CircuitViewModel(Circuits.CircuitLoad, header1LTextId, null, circuitRows, errorCalcBlockSize);

                yield return data;
            }
        }
    }
}
