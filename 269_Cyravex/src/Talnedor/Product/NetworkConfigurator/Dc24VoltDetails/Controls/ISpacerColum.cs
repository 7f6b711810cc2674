/*
 * A column that carries only a double Width.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    internal interface ISpacerColum : IColumn
    {
        double Width { get; }
    }
}
