/*
 * Supplies cells by row and column and networks per circuit. The events carry no arguments, so
 * handlers must query again.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    internal interface IDetailsProvider
    {
        object GetCellData(ICircuitRow row, IModuleColumn column);

        IEnumerable<IDetailsNetwork> GetNetworks(ICircuit selectedCircuit);

        event Action CellDataChanged;

        event Action NetworksChanged;
    }
}
