// CircuitViewModel: a circuit block of the 24 V details grid: its kind, header/info text ids, its rows and the number of lines (phases) it spans.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    /// <summary>
    /// A circuit with its rows. The layouts pass the number of lines the circuit uses (1 for a
    /// single-line circuit, 2 for the two-phase ET200 circuits) as rowSpan.
    /// </summary>
    internal class CircuitViewModel : ViewModelBase, ICircuit
    {
        public CircuitViewModel(Circuits circuit, string headerTextId, string infoTextId,
            IEnumerable<CircuitRowViewModel> rows, int rowSpan = 1)
        {
            Circuit = circuit;
            HeaderTextId = headerTextId;
            InfoTextId = infoTextId;
            Rows = rows.ToList();
            Phases = rowSpan;
        }

        public Circuits Circuit { get; }

        public string HeaderTextId { get; }

        public string InfoTextId { get; }

        public IEnumerable<ICircuitRow> Rows { get; }

        public int Phases { get; }
    }
}
