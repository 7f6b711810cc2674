/*
 * Adapts the details view's interfaces to the DC 24 V layout by narrowing circuits and rows to
 * their view model types and asking the layout for networks and cell contents. Two change events
 * are raised by outside code through the raise methods so the view can reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails;

/// <summary>
/// This class handles the creation and events of the details-part in the DC24 calculation.
/// </summary>
internal class DetailsProvider : IDetailsProvider
{
    private readonly DetailsLayout _layout;

    public DetailsProvider(DetailsLayout layout)
    {
        _layout = layout;
    }

    public IEnumerable<IDetailsNetwork> GetNetworks(ICircuit selectedCircuit)
    {
        // A circuit of any other type, or null, yields an empty sequence instead of reaching the
        // layout.
        var circuit = selectedCircuit as CircuitViewModel;
        return circuit == null
            ? Enumerable.Empty<IDetailsNetwork>()
            : _layout.GetNetworks(circuit);
    }

    public object GetCellData(ICircuitRow row, IModuleColumn column)
    {
        // A row that isn't a CircuitRowViewModel becomes null here and is passed on to the layout
        // as such.
        var calculation = row as CircuitRowViewModel;
        return _layout.GetCellData(calculation, column);
    }

    public event Action CellDataChanged;
    public event Action NetworksChanged;

    public void RaiseCellDataChanged()
    {
        CellDataChanged?.Invoke();
    }

    public void RaiseNetworksChanged()
    {
        NetworksChanged?.Invoke();
    }
}
