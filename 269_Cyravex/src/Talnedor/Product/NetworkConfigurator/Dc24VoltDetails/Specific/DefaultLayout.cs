/*
 * Defines the cell values and row blocks of the Dc24Volt details grid, with one block for circuit
 * 1L and one for circuit 2L. GetCircuits yields the two CircuitViewModel blocks in a fixed order,
 * and each row carries a header text id. GetCellData later receives one of those rows and a module
 * column, and it maps the same id back to a value on the ModuleColumn. The ids in both methods
 * must match exactly; a row whose id has no case here always stays blank.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific
{
    internal class DefaultLayout : DetailsLayout
    {
        public DefaultLayout(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> modules)
               : base(graph, device, modules)
        {
        }

        /// <summary>
        /// Returns null in three cases: the column is not a ModuleColumn, the header id is unknown,
        /// or the module's flag for that row is off. The grid leaves all of these cells empty
        /// rather than showing zero.
        /// </summary>
        public override object GetCellData(CircuitRowViewModel row, IModuleColumn moduleColumn)
        {
            var module = moduleColumn as ModuleColumn;
            if (null == module) return null;

            switch (row.HeaderTextId)
            {
                case "InfeedSettingsPopup.Current1L":
                    if (!module.IsSuppliedBy1L)
                        return null;
                    return module.CurrentOwnText;
                case "InfeedSettingsPopup.Sum1L":
                    if (!module.ShowSumOwn)
                        return null;
                    return module.SumOwnText;
                case "InfeedSettingsPopup.Infeed2L":
                    if (!module.ShowInfeedLoad)
                        return null;
                    return module.InfeedSelection;
                case "InfeedSettingsPopup.Current2L":
                    if (!module.ShowCurrentLoad)
                        return null;
                    return module.LoadCurrent;
                // This row is shown according to the boolean value of the infeed selection itself,
                // not a separate show flag, so the sum appears only while that selection is true.
                case "InfeedSettingsPopup.Sum":
                    if (!module.InfeedSelection.Value)
                        return null;
                    return module.ModifiedLoadCurrentSum;
            }

            return null;
        }

        public override IEnumerable<ICircuit> GetCircuits()
        {
            // Rows are shown in list order, so Current1L comes before Sum1L in the own block.
            var own = new List<CircuitRowViewModel>
            {
                new CircuitRowViewModel(Circuits.CircuitOwn, "InfeedSettingsPopup.Current1L"),
                new CircuitRowViewModel(Circuits.CircuitOwn, "InfeedSettingsPopup.Sum1L")
            };
            yield return new CircuitViewModel(Circuits.CircuitOwn, "InfeedSettingsPopup.Header1L",
                "InfeedSettingsPopup.Block1LInfo", own, rowSpan: 1);

            var load = new List<CircuitRowViewModel>
            {
                new CircuitRowViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Infeed2L", "InfeedSettingsPopup.Infeed2LInfo"),
                new CircuitRowViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Current2L"),
                new CircuitRowViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Sum", "InfeedSettingsPopup.Sum2LInfo")
            };
            // Unlike the own block, the load block passes no info text id for its header.
            yield return new CircuitViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Header2L", null, load, rowSpan: 1);
        }
    }
}
