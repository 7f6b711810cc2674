/*
 * A row header consists of two text ids, header and info.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    internal interface IRowHeader
    {
        string HeaderTextId { get; }
        string InfoTextId { get; }
    }
}
