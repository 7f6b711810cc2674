// ICircuitRow: one row of a circuit in the 24 V details grid; its header and info text ids come from IRowHeader.
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    /// <summary>
    /// A row of a circuit. The details provider fills its cells per module column.
    /// </summary>
    internal interface ICircuitRow : IRowHeader
    {
    }
}
