// CircuitRowViewModel: a row of a 24 V circuit (its circuit and text ids); the layouts pick the cell value by HeaderTextId.
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    /// <summary>
    /// One row of a circuit. The header text id also selects the cell value in the layouts.
    /// </summary>
    internal class CircuitRowViewModel : ViewModelBase, ICircuitRow
    {
        public CircuitRowViewModel(Circuits circuit, string headerTextId, string infoTextId = null)
        {
            Circuit = circuit;
            HeaderTextId = headerTextId;
            InfoTextId = infoTextId;
        }

        public Circuits Circuit { get; }

        public string HeaderTextId { get; }

        public string InfoTextId { get; }
    }
}
