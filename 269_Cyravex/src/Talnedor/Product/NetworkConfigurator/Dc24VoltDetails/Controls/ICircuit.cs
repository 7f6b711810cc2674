/*
 * A row header that also lists its rows and reports an integer phase count.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    internal interface ICircuit : IRowHeader
    {
        IEnumerable<ICircuitRow> Rows { get; }

        int Phases { get; }
    }
}
